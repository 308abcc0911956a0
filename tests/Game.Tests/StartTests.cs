using System;
using System.IO;
using Xunit;

public class StartTests
{
	[Fact]
	public void BootChainEndsOnTheMainMenu()
	{
		GameStart.Start();
		string screen = GameStart.Run("wait 20", "screen");
		foreach (string label in new[] { "\"Play\"", "\"Profiles\"", "\"Settings\"", "\"Credits\"", "\"Exit\"", "\"Version 1.0.1\"" })
		{
			Assert.Contains(label, screen);
		}
	}

	[Fact]
	public void AKeyDuringTheSplashVideoSkipsToLoading()
	{
		GameStart.Start();
		Assert.Contains("tex=intro", GameStart.Run("wait 2.5", "key Space", "wait 4", "screen"));
		Assert.Contains("Loading Resources...", GameStart.Run("key Space", "wait 0.3", "screen"));
	}

	[Fact]
	public void AnUnreadableConfigShowsTheBoxAndOkGoesOnLoading()
	{
		string save = Path.Combine(Path.GetTempPath(), "td-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(save);
		File.WriteAllText(Path.Combine(save, "config.ut"), "1|x");
		GameStart.Start(save);
		Assert.Contains("The setup file is corrupted", GameStart.Run("frames 2", "screen"));
		Assert.Contains("\"Play\"", GameStart.Run("press OK", "wait 20", "screen"));
		Assert.False(File.Exists(Path.Combine(save, "config.ut")));
	}
}

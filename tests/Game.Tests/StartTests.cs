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
}

using System;
using System.IO;

// Starts the program as play/ does, in a save folder of its own.
public static class GameStart
{
	public static string Repo = FindRepo();

	public static string Start(string saveDir = null)
	{
		saveDir ??= Path.Combine(Path.GetTempPath(), "td-tests", Guid.NewGuid().ToString("N"));
		Host.Start(Path.Combine(Repo, "data"), saveDir, 1);
		return saveDir;
	}

	public static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
		{
			output += Host.Run(command);
		}
		return output;
	}

	static string FindRepo()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.csproj")))
		{
			dir = Path.GetDirectoryName(dir);
		}
		return dir;
	}
}

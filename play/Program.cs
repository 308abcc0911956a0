// The player: dotnet run --project play -- [--data DIR] [--save DIR] [--seed N], then commands on standard input.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = "data";
		string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "towerdefence");
		int seed = 1;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--save") save = args[i + 1];
			else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
		}
		Host.Start(data, save, seed);
		string line;
		while (!Host.Quit && (line = Console.ReadLine()) != null)
		{
			Console.Write(Host.Run(line));
		}
		return 0;
	}
}

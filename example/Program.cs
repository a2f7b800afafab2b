// The program's start: does the engine host's part (builds each scene, drives frames and input) and
// plays the game from commands read on standard input. Options: --data DIR (save folder, default
// ./save), --seed N (the engine's Random seed).
using System;
using System.Globalization;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = "save";
		int? seed = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i], CultureInfo.InvariantCulture);
			else
			{
				Console.Error.WriteLine("usage: example [--data DIR] [--seed N] < commands");
				return 2;
			}
		}
		Juego.Run(Console.In, data, seed);
		return 0;
	}
}

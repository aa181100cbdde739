// The start: boots the game and reads one command a line (see README.md) until input ends.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		int prefs = Array.IndexOf(args, "--prefs");
		Host.Boot(prefs >= 0 && prefs + 1 < args.Length ? args[prefs + 1] : null);
		Console.WriteLine(Host.Show());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = Host.Run(line);
			if (output != null) Console.WriteLine(output);
		}
	}
}

// Stands in for the Unity player's executable: parses the arguments and feeds script or console lines to Host.
using System;
using System.IO;

static class Program
{
	static void Main(string[] args)
	{
		string data = "data", script = null;
		int seed = Environment.TickCount;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--seed") seed = int.Parse(args[++i]);
			else script = args[i];
		}
		Host host = new Host(data, seed, Console.Out);
		TextReader input = script == null ? Console.In : File.OpenText(script);
		string line;
		while (!host.Quit && (line = input.ReadLine()) != null) host.Run(line);
	}
}

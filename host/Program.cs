// Host program: starts the game and reads commands from standard input, one a line; see Game.
using System;

namespace Host
{
	public static class Program
	{
		public static void Main()
		{
			Console.Write(Game.Start());
			string line;
			do
			{
				line = (Console.ReadLine() ?? "quit").Trim();
				if (line.Length == 0) { continue; }
				Console.WriteLine("$ " + line);
				Console.Write(Game.Run(line));
			}
			while (line != "quit");
		}
	}
}

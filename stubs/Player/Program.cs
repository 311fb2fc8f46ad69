// The Player's entry: reads commands from standard input, one a line, and prints what each frame printed.
using System;

namespace RobotCityPlayer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var player = new Player(args);
			Console.Write(player.TakeOutput());
			string line;
			while (!player.Done && (line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				Console.Write(player.Run(line));
			}
		}
	}
}

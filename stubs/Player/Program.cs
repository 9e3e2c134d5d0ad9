// The Unity player stand-in's entry point: `dotnet run --project stubs/Player`. It starts the local S3 stand-in
// (unless CROSSWORD_S3_URL names one), launches the game and reads commands from standard input, one per line.
using System;
using UnityEngine;

namespace CrosswordPlayer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("CROSSWORD_S3_URL")))
			{
				Environment.SetEnvironmentVariable("CROSSWORD_S3_URL", S3Server.LocalS3.Start(S3Server.LocalS3.Root));
			}
			Console.WriteLine("[Player] data folder " + Player.DataPath + ", S3 at " + Environment.GetEnvironmentVariable("CROSSWORD_S3_URL"));
			Console.WriteLine("[Player] commands: " + Device.Help);
			var device = new Device();
			device.Launch();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				if (!device.Execute(line))
				{
					return 0;
				}
			}
			Player.SendQuit();
			return 0;
		}
	}
}

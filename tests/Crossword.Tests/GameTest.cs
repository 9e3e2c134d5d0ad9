using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using LorvoVan.CrosswordBase.Context;
using S3Server;
using UnityEngine;

namespace Crossword.Tests
{
	/// <summary>A fresh phone running the game on the player stand-in, with the local S3 stand-in and the
	/// console captured.</summary>
	public abstract class GameTest : Device
	{
		protected readonly CrosswordPlayer.Device Phone = new CrosswordPlayer.Device();
		protected readonly StringWriter Output = new StringWriter();
		private readonly TextWriter console = Console.Out;

		static GameTest()
		{
			Environment.SetEnvironmentVariable("CROSSWORD_S3_URL", LocalS3.Start(LocalS3.Root));
		}

		protected GameTest()
		{
			Console.SetOut(Output);
			Application.OpenedURLs.Clear();
			// A new process starts with the game's statics cleared.
			QuaneLio.Common.Context.GameContext.IsApplicationQuitting = false;
		}

		public override void Dispose()
		{
			Console.SetOut(console);
			base.Dispose();
		}

		/// <summary>Starts the app and runs the given commands, as typed into the player.</summary>
		protected void Play(params string[] commands)
		{
			if (Find<CrosswordContextBase>() == null)
			{
				Phone.Launch();
			}
			foreach (string command in commands)
			{
				Phone.Execute(command);
			}
		}

		/// <summary>Launches the game and runs the commands with the S3 and settings server out of reach.</summary>
		protected void PlayWithoutServer(params string[] commands)
		{
			string server = Environment.GetEnvironmentVariable("CROSSWORD_S3_URL");
			Environment.SetEnvironmentVariable("CROSSWORD_S3_URL", "http://127.0.0.1:9");
			try
			{
				Play(commands);
			}
			finally
			{
				Environment.SetEnvironmentVariable("CROSSWORD_S3_URL", server);
			}
		}

		/// <summary>How many times the output holds the text.</summary>
		protected int Count(string text)
		{
			return Regex.Matches(Output.ToString(), Regex.Escape(text)).Count;
		}

		/// <summary>The play time saved for the current game.</summary>
		protected static int SavedTime()
		{
			return Context.GameManager.LoadUserGame(Context.GameManager.LoadAcrossPuzzle(Context.GameManager.CurrentGame.PuzzleMetadata)).TotalMilliseconds;
		}

		/// <summary>The answers of the bundled puzzles, typed from the first cell on.</summary>
		protected const string Pets = "CATBEEAO", Sky = "SUNDOTOI";

		/// <summary>Opens a bundled puzzle from the main menu, closes the first-time walkthrough and solves it.</summary>
		protected void Solve(string pack, string puzzle, string answers)
		{
			Play("pack " + pack, "puzzle " + puzzle, "wait 6");
			if (Find<LorvoVan.CrosswordBase.UI.HUDs.WalkthroughHUD>() != null)
			{
				Play("tap Dismiss");
			}
			Play("type " + answers, "wait 8");
		}

		protected static T Find<T>() where T : Component
		{
			return Player.SceneObjects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		protected static CrosswordContextBase Context
		{
			get { return Find<CrosswordContextBase>(); }
		}

		protected static string Screen
		{
			get { return CrosswordPlayer.Device.Screen(); }
		}
	}
}

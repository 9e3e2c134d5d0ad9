using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide player, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Crossword.Tests
{
	/// <summary>A fresh phone for each test: an empty data folder and a player with no objects.</summary>
	public abstract class Device : IDisposable
	{
		protected Device()
		{
			Player.DataPath = Path.Combine(Path.GetTempPath(), "crossword-tests", Guid.NewGuid().ToString("N"));
			Player.Reset();
		}

		public virtual void Dispose()
		{
			Player.Reset();
			Directory.Delete(Player.DataPath, true);
		}
	}
}

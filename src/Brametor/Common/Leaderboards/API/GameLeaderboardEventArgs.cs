/*
 * Carries the new, possibly null, leaderboard value raised with each change event.
 */
using System;

namespace Brametor.Common.Leaderboards.API
{
	public class GameLeaderboardEventArgs : EventArgs
	{
		public readonly int? Value;
		
		public GameLeaderboardEventArgs (int? value)
		{
			Value = value;
		}
	}
}

/*
 * Tracks a player's highest score, running total score and lowest time, each stored in PlayerPrefs
 * and loaded on construction. ReportGameScore and ReportGameTime go through the property setters,
 * which write to PlayerPrefs and raise the matching change event. When the total score's own key
 * holds nothing, it falls back to an int stored under a second key.
 */
using System;
using Brametor.Common.Leaderboards.API;
using Brametor.Common.Utils;
using UnityEngine;

namespace Brametor.Common.Leaderboards.Impl
{
	public class GameLeaderboard : IGameLeaderboard
	{
		private int? _highestScore;		
		private int? _totalScore;
		private int? _lowestTime;

		private const string keyHighestScore = "mobi.lorvovan.common.leaderboard.HighestScore";
		private const string keyTotalScore = "mobi.lorvovan.common.leaderboard.TotalScore";
		private const string keyLowestTime = "mobi.lorvovan.common.leaderboard.LowestTime";

		public GameLeaderboard ()
		{
			_highestScore = (int?)PlayerPrefsHelper.GetNullableLong (keyHighestScore);
			_totalScore = LoadTotalScoreFromDisk ();
			_lowestTime = (int?)PlayerPrefsHelper.GetNullableLong (keyLowestTime);
		}
		
		public event EventHandler<GameLeaderboardEventArgs> HighestScoreChanged;
		public event EventHandler<GameLeaderboardEventArgs> TotalScoreChanged;
		public event EventHandler<GameLeaderboardEventArgs> LowestTimeChanged;

		public void ReportGameScore (int gameScore)
		{
			// A null highest score compares as 0, so a first score of 0 or less leaves it null
			// while the total still updates. For example, reporting 0 first gives TotalScore 0 and
			// HighestScore null.
			if (gameScore > (HighestScore ?? 0)) {
				HighestScore = gameScore;
			}

			// Every report writes the total and raises TotalScoreChanged, even for a score of 0.
			TotalScore = (TotalScore ?? 0) + gameScore;
		}

		public void ReportGameTime (int gameTimeMs)
		{
			// A null lowest time compares as int.MaxValue, so any shorter time becomes the first
			// record. An equal time does not replace an existing one.
			if (gameTimeMs < (LowestTime ?? int.MaxValue)) {
				LowestTime = gameTimeMs;
			}
		}

		public int? HighestScore {
			get {
				return _highestScore;
			}
			// Each set persists the value and raises the event, even when the value is unchanged
			// or null.
			set {
				_highestScore = value;
				PlayerPrefsHelper.SetNullableLong (keyHighestScore, _highestScore);
				OnHighestScoreChanged (new GameLeaderboardEventArgs (_highestScore));
			}
		}

		public int? TotalScore {
			get {
				return _totalScore;
			}
			set {
				_totalScore = value;
				PlayerPrefsHelper.SetNullableLong (keyTotalScore, _totalScore);
				OnTotalScoreChanged (new GameLeaderboardEventArgs (_totalScore));
			}
		}

		public int? LowestTime {
			get {
				return _lowestTime;
			}
			set {
				_lowestTime = value;
				PlayerPrefsHelper.SetNullableLong (keyLowestTime, _lowestTime);
				OnLowestTimeChanged (new GameLeaderboardEventArgs (_lowestTime));
			}
		}
		
		public override string ToString ()
		{
			return string.Format ("[GameLeaderboard: HighestScore={0}, TotalScore={1}, LowestTime={2}]", HighestScore, TotalScore, LowestTime);
		}

		private int? LoadTotalScoreFromDisk ()
		{
			int? result = (int?)PlayerPrefsHelper.GetNullableLong (keyTotalScore);

			if (result == null && PlayerPrefs.HasKey ("com.lorvovan.common.score.TotalScore")) {
				result = PlayerPrefs.GetInt ("com.lorvovan.common.score.TotalScore");
			}

			return result;
		}

		protected virtual void OnHighestScoreChanged (GameLeaderboardEventArgs e)
		{
			EventHandler<GameLeaderboardEventArgs> handler = HighestScoreChanged;
			if (handler != null)
				handler (this, e);
		}

		protected virtual void OnTotalScoreChanged (GameLeaderboardEventArgs e)
		{
			EventHandler<GameLeaderboardEventArgs> handler = TotalScoreChanged;
			if (handler != null)
				handler (this, e);
		}

		protected virtual void OnLowestTimeChanged (GameLeaderboardEventArgs e)
		{
			EventHandler<GameLeaderboardEventArgs> handler = LowestTimeChanged;
			if (handler != null)
				handler (this, e);
		}
	}
}

/*
 * Adds elapsed time to a timed game's running total and raises PenaltyIntervalElapsed whenever
 * that total is an exact multiple of 60000 milliseconds. The total lives on the timed game, so
 * this class keeps no time of its own.
 */
using System;
using LorvoVan.CrosswordBase.Model.UserData.API;

namespace LorvoVan.CrosswordBase.Controller.Impl.Managers
{
	public class GameplayTimeManager : TimedManagerBase
	{
		const int penaltyInterval=60000;

		readonly ITimedGame timedGame;

        public GameplayTimeManager(ITimedGame timedGame)
        {
            if (timedGame == null) {throw new ArgumentNullException("timedGame");}

            this.timedGame = timedGame;
        }

		public event EventHandler PenaltyIntervalElapsed;
		protected void OnPenaltyIntervalElapsed(EventArgs e)
		{
			var handler = this.PenaltyIntervalElapsed;
			if(handler != null)
			{
				handler(this, e);
			}
		}

		public int TotalMilliseconds
		{
			get
			{
				return timedGame.TotalMilliseconds;
			}
		}

		public int TotalMinutes
		{
			get
			{
				// Integer division gives whole minutes, rounded down: 119999 ms counts as 1.
				return TotalMilliseconds/penaltyInterval;
			}
		}

		/// <summary>
		/// Called once every wait of 100 ms or more, with the whole milliseconds that passed.
		/// </summary>
		protected override void RunTimedTask(float interval)
		{
			AddTimeInterval(interval);
			CheckPenaltyInterval();

		}

		protected override float IntervalInMilliseconds
		{
			get
			{
				return 100.0f;
			}
		}

		void AddTimeInterval(float interval)
		{
			// The fractional part of the interval is dropped before it is added.
			timedGame.TotalMilliseconds = timedGame.TotalMilliseconds + (int)interval;
		}

		void CheckPenaltyInterval()
		{
			// The event fires only when the total lands exactly on a multiple of 60000; a total
			// that steps past it without hitting it raises nothing.
			if((timedGame.TotalMilliseconds%penaltyInterval)==0)
			{
				OnPenaltyIntervalElapsed(EventArgs.Empty);
			}
		}
	}
}

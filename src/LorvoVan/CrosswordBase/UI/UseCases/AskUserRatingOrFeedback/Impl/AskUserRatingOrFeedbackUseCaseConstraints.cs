using System;

namespace LorvoVan.CrosswordBase.UI.UseCases.AskUserRatingOrFeedback.Impl
{
	/// <summary>
	/// Dates are compared in UTC; stored tick values are expected in UTC as well.
	/// </summary>
	public abstract class ConstraintsBase
	{
		protected ConstraintsBase() { }

		/// <summary>
		/// Gets the current date/time in UTC
		/// </summary>
		/// <value>The now.</value>
		protected DateTime Now
		{
			get { return DateTime.UtcNow; }
		}

		/// <summary>
		/// Gets the time elapsed from a past Ticks value.
		/// </summary>
		/// <returns>The time elapsed.</returns>
		/// <param name="ticks">Ticks.</param>
		protected System.TimeSpan TimeElapsedSince(long ticks)
		{
			// The DateTime built from ticks has an unspecified kind, so the subtraction uses the
			// raw ticks with no time zone conversion.
			return Now - new DateTime(ticks);
		}
	}

	public class CompletedGamesConstraints : ConstraintsBase
	{
		private readonly int minimum;
		private readonly int skipInterval;

		public CompletedGamesConstraints(int minimum, int skipInterval)
		{
			this.minimum = minimum;
			this.skipInterval = skipInterval;
		}

		/// <summary>
		/// Meetses user rate criterion based on the number of completed games.
		/// </summary>
		/// <returns><c>true</c> means this criterion is satisfied.</returns>
		public bool Satisfies(int currentCompletedGames, long lastShownCompletedGames)
		{
			var meetsMinimum = currentCompletedGames >= minimum;
			// Zero means never shown, so only the minimum applies. With skipInterval 15 and last
			// shown at 5, it shows again once 20 games are complete.
			var hitSkipInterval = lastShownCompletedGames == 0 || (currentCompletedGames - lastShownCompletedGames >= skipInterval);
		
			return meetsMinimum && hitSkipInterval;
		}
	}

	/// <summary>
	/// Checks user rate query interval criterion.
	/// </summary>
	public class TimeConstraints : ConstraintsBase
	{
		private readonly int skipIntervalDays;

		public TimeConstraints(int skipIntervalDays)
		{
			this.skipIntervalDays = skipIntervalDays;
		}

		/// <summary>
		/// Meetses user rate criterion based on interval between asks.
		/// </summary>
		/// <returns><c>true</c> means this criterion is satisfied.</returns>
		/// <param name="lastShownTime">Last time the dialog was shown to the user.</param>
		/// <remarks>
		/// <c>null</c> means the dialog was never shown, so it's OK to show it.
		/// </remarks>
		public bool Satisfies(Nullable<long> lastShownTime)
		{
			// Strictly more than the interval: with 15 days, exactly 15.0 elapsed days still
			// blocks.
			return (lastShownTime == null || TimeElapsedSince(lastShownTime.Value).TotalDays > skipIntervalDays);
		}
	}

	/// <summary>
	/// Checks user rate behavior interval criterion
	/// </summary>
	public class ActionConstraints : ConstraintsBase
	{
		private readonly int contactIntervalDays;

		public ActionConstraints(int contactIntervalDays)
		{
			this.contactIntervalDays = contactIntervalDays;
		}

		/// <summary>
		/// Meetses user rate criterion based on game behaviour.
		/// </summary>
		/// <returns><c>true</c> means this criterion is satisfied.</returns>
		/// <param name="lastRatedTime">Last time the user rated the game.</param>
		/// <param name="lastContactedTime">Last time the user contacted the developer.</param>
		public bool Satisfies(Nullable<long> lastRatedTime, Nullable<long> lastContactedTime)
		{
			// A user who has rated is never asked again, however much time passes.
			var notRateYet = (lastRatedTime == null);
			// Contacting blocks the prompt for more than contactIntervalDays, counted the same
			// strict way as the time check.
			var allowedToContact = (lastContactedTime == null || TimeElapsedSince(lastContactedTime.Value).TotalDays > contactIntervalDays);

			return notRateYet && allowedToContact;
		}
	}
}

/*
 * Decides whether the rating-or-feedback prompt should be shown, taking the completed-game count
 * from crossword statistics and limits from settings read once at construction. UpdateState
 * combines the setup's Enabled switch with three checks: completed games since the last prompt,
 * days since the last prompt, and no rating yet with the contact interval elapsed. The result goes
 * into WillExecute for the base use case.
 */
using Brametor.Common.App;
using Brametor.Common.Settings.API;
using Brametor.Common.UseCases.AskUserRatingOrFeedback.API;
using Brametor.Common.UseCases.AskUserRatingOrFeedback.Impl;
using LorvoVan.CrosswordBase.Statistics.API;
using QuaneLio.Common.App;
using Brametor.Common.Analytics.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.AskUserRatingOrFeedback.Impl
{
	public class RCAskUserRatingOrFeedbackUseCase : AskUserRatingOrFeedbackUseCase
	{
		private readonly ICrosswordGameStatistics statistics;
		private readonly AskUserRatingOrFeedbackUseCaseSetup useCaseSetup;

		public RCAskUserRatingOrFeedbackUseCase (IAppSettingsListener appSettings, ICrosswordGameStatistics statistics, IApplication app, ContactInfo contactInfo, IAnalytics analytics, IAskUserRatingOrFeedbackUseCaseOutputPort outputPort)
			: base(app, contactInfo, analytics, outputPort)
		{
			this.statistics = statistics;
			useCaseSetup = AskUserRatingOrFeedbackUseCaseSetup.Make(appSettings);
		}

		/// <summary>
		/// Gets the amount of completed games
		/// </summary>
		/// <value>The completed games.</value>
		protected override int CompletedGames {
			get { return statistics.CompletedGames; }
		}

		/// <summary>
		/// Update use case state.
		/// </summary>
		protected override void UpdateState()
		{
			var completedGamesConstraints = new CompletedGamesConstraints(useCaseSetup.MinimumCompletedGames, useCaseSetup.SkipIntervalCompletedGames);
			var satisfiesCompletedGames = completedGamesConstraints.Satisfies(CompletedGames, LastShownCompletedGames);

			var timeConstraints = new TimeConstraints(useCaseSetup.SkipIntervalDays);
			var isTimelyToShow = timeConstraints.Satisfies(LastShownTime);

			var actionConstraints = new ActionConstraints(useCaseSetup.ContactIntervalDays);
			var satisfiesAction = actionConstraints.Satisfies(LastRatedTime, LastContactedTime);

			// Example with the default limits, minimum 3 and skip interval 15: a prompt shown at 5
			// completed games allows the next one at 20, if the day and rating checks also pass.
			WillExecute = useCaseSetup.Enabled && satisfiesCompletedGames && isTimelyToShow && satisfiesAction;
		}

		protected override void AskUserFeedback()
		{
			base.AskUserFeedback();
		}
	}
}

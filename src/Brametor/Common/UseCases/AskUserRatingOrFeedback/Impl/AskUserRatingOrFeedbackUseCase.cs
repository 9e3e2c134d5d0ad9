/*
 * Drives a rating prompt through an output port. Start calls UpdateState, and only if the subclass
 * set WillExecute does it record the show time and game count and ask the first question. Each
 * answer leads to a second step whose confirm callback stamps a time, logs an analytics event,
 * dismisses the view and then opens the store page or the feedback e-mail; Stop dismisses whatever
 * step is showing. The four PlayerPrefs-backed properties are the state shared with subclasses,
 * which read them in UpdateState, while only this class writes them.
 */
using System;
using Brametor.Common.Analytics.API;
using Brametor.Common.App;
using Brametor.Common.AppStore;
using Brametor.Common.UseCases.AskUserRatingOrFeedback.API;
using Brametor.Common.Utils;
using QuaneLio.Common.App;
using QuaneLio.Common.Email;

namespace Brametor.Common.UseCases.AskUserRatingOrFeedback.Impl
{
    /// <summary>
    /// When the subclass's rules allow it, asks whether the player likes the game: yes offers the
    /// store's review page, no offers a feedback e-mail. When the prompt was shown, rated and
    /// contacted is kept in PlayerPrefs (UTC ticks) for those rules.
    /// </summary>
    public abstract class AskUserRatingOrFeedbackUseCase : IAskUserRatingOrFeedbackUseCase
    {
        /// <summary>
        /// The keys are constant strings, so the stored values survive restarts and are read the
        /// same way by every subclass on the install.
        /// </summary>
        private const string PlayerPrefsKeyLastShownCompletedGames = "com.lorvovan.common.AskUserRatingOrFeedback.LastShownCompletedGames";
        private const string PlayerPrefsKeyLastShownTime = "com.lorvovan.common.AskUserRatingOrFeedback.LastShownTime";
        private const string PlayerPrefsKeyLastRatedTime = "com.lorvovan.common.AskUserRatingOrFeedback.LastRatedTime";
        private const string PlayerPrefsKeyLastContactedTime = "com.lorvovan.common.AskUserRatingOrFeedback.LastContactedTime";

        private readonly IApplication app;
        private readonly ContactInfo contactInfo;
        private readonly IAnalytics analytics;
        private readonly IAskUserRatingOrFeedbackUseCaseOutputPort outputPort;

        protected AskUserRatingOrFeedbackUseCase(IApplication app, ContactInfo contactInfo, IAnalytics analytics, IAskUserRatingOrFeedbackUseCaseOutputPort outputPort)
        {
            this.app = app;
            this.contactInfo = contactInfo;
            this.analytics = analytics;
            this.outputPort = outputPort;
        }

        /// <summary>
        /// Start reads this right after calling UpdateState, so a subclass must assign it inside
        /// UpdateState for the prompt to appear.
        /// </summary>
        public bool WillExecute { get; protected set; }

        /// <summary>
        /// Subclasses override this to report finished games; the base reports 0, so
        /// LastShownCompletedGames stays 0 unless it is overridden.
        /// </summary>
        protected virtual int CompletedGames
        {
            get { return 0; }
        }

        protected long LastShownCompletedGames
        {
            get { return PlayerPrefsHelper.GetLong(PlayerPrefsKeyLastShownCompletedGames); }
            private set { PlayerPrefsHelper.SetLong(PlayerPrefsKeyLastShownCompletedGames, value); }
        }

        /// <summary>
        /// UTC ticks of the last time Start showed the prompt, or null while the key is absent,
        /// that is, before the first show.
        /// </summary>
        protected long? LastShownTime
        {
            get { return PlayerPrefsHelper.GetNullableLong(PlayerPrefsKeyLastShownTime); }
            private set { PlayerPrefsHelper.SetNullableLong(PlayerPrefsKeyLastShownTime, value); }
        }

        protected long? LastRatedTime
        {
            get { return PlayerPrefsHelper.GetNullableLong(PlayerPrefsKeyLastRatedTime); }
            private set { PlayerPrefsHelper.SetNullableLong(PlayerPrefsKeyLastRatedTime, value); }
        }

        protected long? LastContactedTime
        {
            get { return PlayerPrefsHelper.GetNullableLong(PlayerPrefsKeyLastContactedTime); }
            private set { PlayerPrefsHelper.SetNullableLong(PlayerPrefsKeyLastContactedTime, value); }
        }

        public void RegisterForEvents()
        {
        }

        public void UnregisterForEvents()
        {
        }

        public void Start()
        {
            // UpdateState runs before the new stamps are written, so the rules still see the
            // previous show time and game count.
            UpdateState();
            if (!WillExecute)
                return;

            // The show is recorded before any answer, so a prompt closed without a choice still
            // counts as shown.
            LastShownTime = DateTime.UtcNow.Ticks;
            LastShownCompletedGames = CompletedGames;
            analytics.LogEvent("AskUserRatingOrFeedback.Shown");
            outputPort.AskInitialFeedback(HandlePositiveFeedback, HandleNegativeFeedback);
        }

        public void Stop()
        {
            outputPort.Dismiss();
        }

        /// <summary>
        /// Sets WillExecute from the rules of the game.
        /// </summary>
        protected virtual void UpdateState()
        {
            // The base never shows the prompt; a subclass must override this to enable it.
            WillExecute = false;
        }

        protected virtual void AskUserFeedback()
        {
            // Overridable; the base sends the contact address, subject and body from the
            // ContactInfo given to the constructor.
            EmailHelper.SendEmail(contactInfo.EmailAddress, contactInfo.EmailSubject, contactInfo.EmailBody);
        }

        private void HandlePositiveFeedback()
        {
            analytics.LogEvent("AskUserRatingOrFeedback.Positive");
            // Passing Dismiss as the skip callback closes the prompt without writing
            // LastRatedTime, so only a real choice to rate is stamped.
            outputPort.ShowPositiveFeedbackActions(() =>
            {
                LastRatedTime = DateTime.UtcNow.Ticks;
                analytics.LogEvent("AskUserRatingOrFeedback.Rated");
                // The view is dismissed before the player leaves the app for the store page.
                outputPort.Dismiss();
                AppStoreHelper.OpenAppReviews(app);
            }, outputPort.Dismiss);
        }

        private void HandleNegativeFeedback()
        {
            analytics.LogEvent("AskUserRatingOrFeedback.Negative");
            // As on the positive side, skipping only dismisses, and LastContactedTime is written
            // only when the player chooses to contact.
            outputPort.ShowNegativeFeedbackActions(() =>
            {
                LastContactedTime = DateTime.UtcNow.Ticks;
                analytics.LogEvent("AskUserRatingOrFeedback.Contacted");
                outputPort.Dismiss();
                AskUserFeedback();
            }, outputPort.Dismiss);
        }
    }
}

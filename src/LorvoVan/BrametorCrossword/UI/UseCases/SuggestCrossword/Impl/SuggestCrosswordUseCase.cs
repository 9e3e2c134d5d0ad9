/*
 * Offers a suggest-a-crossword button to players who have completed at least one game, and logs
 * their suggestions to analytics. RegisterForEvents runs the visibility check, which also raises a
 * persisted count of how many times the button was considered. The button stays available while
 * that count is at most 25 and no suggestion has been saved. Clicking opens a HUD through the
 * output port; its callback raises the persisted suggestion count, logs the suggestion and
 * metadata events, and hides the button.
 */
using QuaneLio.Common.App;
using Brametor.Common.Analytics.API;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UI.UseCases.SuggestCrossword.API;
using System;
using System.Collections.Generic;

namespace LorvoVan.BrametorCrossword.UI.UseCases.SuggestCrossword.Impl
{
    public class SuggestCrosswordUseCase : ISuggestCrosswordUseCase
    {
        private readonly ICrosswordGameStatistics statistics;
        private readonly IAnalytics analytics;
        private readonly ISuggestCrosswordUseCaseOutputPort outputPort;

        private const string buttonShownCountKey = "mobi.lorvovan.crossword.en.SuggestCrosswordUseCase.buttonShownCount";
        private const string suggestedCountKey = "mobi.lorvovan.crossword.en.SuggestCrosswordUseCase.suggestedCount";

        public const string SuggestionKeySize = "Size";
        public const string SuggestionKeyDifficulty = "Difficulty";
        public const string SuggestionKeyAuthor = "Author";
        public const string SuggestionOtherAuthorDefault = "other";        

        public SuggestCrosswordUseCase(
            ICrosswordGameStatistics statistics,
            IAnalytics analytics,
            ISuggestCrosswordUseCaseOutputPort outputPort)
        {
            this.statistics = statistics;
            this.analytics = analytics;
            this.outputPort = outputPort;            
        }
        
        public void RegisterForEvents()
        {
            ShowButtonIfNeeded();
        }
        
        public void UnregisterForEvents()
        {
            
        }

        public void NotifySuggestCrosswordButtonClicked()
        {
            Action<Dictionary<string, object>> onSuggested = (Dictionary<string, object> suggestions) =>
            {
                // The pre-increment makes the saved count and the logged count equal, so the first
                // suggestion records 1.
                int newCount = (int)PlayerPrefsHelper.GetLong(suggestedCountKey);
                PlayerPrefsHelper.SetLong(suggestedCountKey, ++newCount);

                LogSuggestions(suggestions);
                LogSuggestionsMetadata(newCount);
                                
                HideButton();
            };
            outputPort.ShowSuggestCrosswordHUD(onSuggested);
        }
        

        private void ShowButtonIfNeeded()
        {
            // Players with no completed game get neither show nor hide, and their shown count is
            // not touched.
            var shouldAppear = statistics.CompletedGames >= 1;
            if (shouldAppear)
            {
                int buttonShownCount = (int)PlayerPrefsHelper.GetLong(buttonShownCountKey);
                int suggestedCount = (int)PlayerPrefsHelper.GetLong(suggestedCountKey);
                // Example: with no suggestions, stored counts 0 through 25 pass, which allows at
                // most 26 showings; once any suggestion is saved, the button is hidden from then
                // on.
                bool shouldBeAvailableToUser = (((buttonShownCount <= 25) && (suggestedCount <= 0)));

                if (shouldBeAvailableToUser)
                {
                    outputPort.ShowSuggestCrosswordButton(true);
                }
                else
                {
                    HideButton();
                }
                // The count rises on every check that has a completed game, whether the button was
                // shown or hidden.
                PlayerPrefsHelper.SetLong(buttonShownCountKey, ++buttonShownCount);
            }
        }

        private void HideButton()
        {
            outputPort.HideSuggestCrosswordButton();
        }

        private void LogSuggestions(Dictionary<string, object> suggestions)
        {
            // This adds a Device entry to the caller's dictionary; only Tablet maps to tablet, so
            // phablet and unknown devices report phone.
            suggestions["Device"] = GetDeviceType() == DeviceType.Tablet ? "tablet" : "phone";
            
            analytics.LogEvent("UserCrosswordSuggestion", suggestions);
        }
        
        private void LogSuggestionsMetadata(int suggestedCount)
        {
            var eventData = new Dictionary<string, object>();
            
            eventData["UserSuggestionCount"] = suggestedCount;
            // CompletedGames is read at logging time, not when the button appeared.
            eventData["CompletedGamesCount"] = statistics.CompletedGames;

            analytics.LogEvent("UserCrosswordSuggestionMetadata", eventData);
        }

        private static DeviceType GetDeviceType()
        {
            return DeviceTypeHelper.CurrentDeviceType;
        }
    }
}

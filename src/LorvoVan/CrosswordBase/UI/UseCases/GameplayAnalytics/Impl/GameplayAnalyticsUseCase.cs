/*
 * Counts how often a player uses the lookup, reveal and clear-errors aids on one puzzle, and sends
 * analytics events when a scorable puzzle starts or completes. The constructor loads the stored
 * counts for the puzzle id. RegisterForEvents attaches three handlers, and each one bumps a
 * counter and saves at once, so the counts outlast a restart. LogPuzzleCompleted sends the
 * completion event with points and time as ranges, then the aid counts, then updates a user tag
 * from the completed-games total, and finally checks whether the whole pack is done. Calling
 * RegisterForEvents twice without UnregisterForEvents attaches each handler twice, so every use is
 * counted twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brametor.Common.Analytics.API;
using Brametor.Common.Analytics.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.API;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.UI.Scenes;
using LorvoVan.CrosswordBase.UseCases.LookUp.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.Impl
{
    public class GameplayAnalyticsUseCase : IGameplayAnalyticsUseCase
    {
        private readonly IAnalytics analytics;
        private readonly ICrosswordGameStatistics statistics;

        private readonly IRevealItemEvents revealItemEvents;
        private readonly IAssistanceEvents assistanceEvents;
        private readonly ILookUpUseCaseEvents lookUpEvents;

        /// <summary>
        /// The one mutable record shared by the three handlers and LogPuzzleCompletedItemsEvent;
        /// its puzzle_id chooses the storage key on every save.
        /// </summary>
        private readonly PuzzleGameplayData puzzleGameplayData;

        public GameplayAnalyticsUseCase(
            string puzzleId,
            IAnalytics analytics, 
            ICrosswordGameStatistics statistics,
            IRevealItemEvents revealItemEvents,
            IAssistanceEvents assistanceEvents,
            ILookUpUseCaseEvents lookUpEvents)
        {
            this.analytics = analytics;
            this.statistics = statistics;
            this.revealItemEvents = revealItemEvents;
            this.assistanceEvents = assistanceEvents;
            this.lookUpEvents = lookUpEvents;

            // Loaded once, so uses from earlier sessions of the same puzzle id carry over into the
            // completion report.
            this.puzzleGameplayData = PuzzleGameplayDataManager.Load(puzzleId);
        }

        public void RegisterForEvents()
        {
            revealItemEvents.RevealItemConsumed += HandleRevealItemConsumed;
            assistanceEvents.ClearedErrors += HandleClearedErrors;
            lookUpEvents.LookedUp += HandleLookedUp;
        }

        public void UnregisterForEvents()
        {
            revealItemEvents.RevealItemConsumed -= HandleRevealItemConsumed;
            assistanceEvents.ClearedErrors -= HandleClearedErrors;
            lookUpEvents.LookedUp -= HandleLookedUp;
        }

        public void LogPuzzleStarted(PuzzleGameplayInfo puzzleInfo)
        {
            var currentGame = puzzleInfo.CurrentGame;
            // Unscorable games send no start event; LogPuzzleCompleted makes the same check and
            // then skips every event, the tag and the pack check.
            if (!currentGame.Scorable)
            {
                return;
            }

            var eventLogData = MakeCommonPuzzleEventParams(puzzleInfo);
            analytics.LogEvent("PuzzleStarted", eventLogData);
        }

        public void LogPuzzleCompleted(PuzzleGameplayInfo puzzleInfo)
        {
            var currentGame = puzzleInfo.CurrentGame;
            if (!currentGame.Scorable)
            {
                return;
            }

            LogPuzzleCompletedEvent(puzzleInfo);
            LogPuzzleCompletedItemsEvent();

            // Buckets the total for the tag, e.g. 30 completed games gives "26-50".
            analytics.SetUserTag("PuzzlesCompleted", GetPuzzlesCompletedTag(statistics.CompletedGames));
            LogPackCompletedIfNeeded(puzzleInfo);
        }

        private void LogPackCompletedIfNeeded(PuzzleGameplayInfo puzzleInfo)
        {
            IPackMetadata packMeta = puzzleInfo.CurrentPack;
            var puzzles = packMeta.PuzzleMetadatas;
            // The pack counts as complete when every puzzle has CompleteCount above zero, e.g. 10
            // of 10. A pack with no puzzles gives 0 == 0 and also counts as complete. Nothing
            // records that the event was sent, so each later completion inside a finished pack
            // sends it again.
            int completePuzzleCount = puzzles.Count(pm => pm.CompleteCount > 0);
            bool packCompleted = completePuzzleCount == puzzles.Count;

            if (packCompleted)
            {
                var eventLogData = new Dictionary<string, object>
                {
                    { "PackId", packMeta.PackId }
                };

                analytics.LogEvent("PackCompleted", eventLogData);
            }
        }

        private void LogPuzzleCompletedEvent(PuzzleGameplayInfo puzzleInfo)
        {
            int totalPoints = puzzleInfo.Score.TotalPoints;
            double totalTimeInMs = puzzleInfo.TotalTimeMs;

            var eventLogData = MakeCommonPuzzleEventParams(puzzleInfo);
            eventLogData.Add("Points", Filter.GetPointsRange(totalPoints));
            // The stored milliseconds become a TimeSpan before Filter turns them into a minutes
            // range.
            eventLogData.Add("Time", Filter.GetTimeElapsedInMinutesRange(TimeSpan.FromMilliseconds(totalTimeInMs)));
            eventLogData.Add("CompletedGamesCount", statistics.CompletedGames);

            analytics.LogEvent("PuzzleCompleted", eventLogData);
        }

        private void LogPuzzleCompletedItemsEvent()
        {
            // The counts are sent as strings, not as numbers.
            var eventLogData = new Dictionary<string, object>()
            {
                { "Used.LookUp", puzzleGameplayData.lookup_uses.ToString() },
                { "Used.RevealLetter", puzzleGameplayData.r_letter_uses.ToString() },
                { "Used.RevealWord", puzzleGameplayData.r_word_uses.ToString() },
                { "Used.RevealAll", puzzleGameplayData.r_all_uses.ToString() },
                { "Used.ClearErrors", puzzleGameplayData.clear_errors_uses.ToString() },
            };

            analytics.LogEvent("PuzzleCompletedItems", eventLogData);
        }

        private void HandleRevealItemConsumed(object sender, RevealItemEventArgs e)
        {
            // Items other than the three reveal kinds change no counter, but the record is still
            // saved below.
            switch (e.Item)
            {
                case InventoryItem.RevealLetter:
                    puzzleGameplayData.r_letter_uses++;
                    break;
                case InventoryItem.RevealWord:
                    puzzleGameplayData.r_word_uses++;
                    break;
                case InventoryItem.RevealAll:
                    puzzleGameplayData.r_all_uses++;
                    break;
            }
            // Saving after each change keeps the stored counts current even if the puzzle is never
            // completed in this session.
            PuzzleGameplayDataManager.Save(puzzleGameplayData);
        }

        private void HandleClearedErrors(object sender, EventArgs e)
        {
            puzzleGameplayData.clear_errors_uses++;
            PuzzleGameplayDataManager.Save(puzzleGameplayData);
        }

        private void HandleLookedUp(object sender, EventArgs e)
        {
            puzzleGameplayData.lookup_uses++;
            PuzzleGameplayDataManager.Save(puzzleGameplayData);
        }

        /// <summary>
        /// Start and completion events share these keys; a new dictionary is built on each call so
        /// callers can add their own keys.
        /// </summary>
        private static Dictionary<string, object> MakeCommonPuzzleEventParams(PuzzleGameplayInfo puzzle)
        {
            return new Dictionary<string, object>
            {
                { "PackId", puzzle.CurrentPack.PackId },
                { "PuzzleId", puzzle.CurrentGame.PuzzleMetadata.PuzzleId },
                { "PuzzleNumber", puzzle.CurrentGame.PuzzleMetadata.PuzzleNumber },
            };
        }

        /// <summary>
        /// Only zero maps to "0"; after that each bound is inclusive, e.g. 5 gives "1-5", 6 gives
        /// "6-25", 200 gives "101-200" and 201 gives "201+".
        /// </summary>
        private static string GetPuzzlesCompletedTag(int puzzlesCompleted)
        {
            if (puzzlesCompleted == 0)
            {
                return "0";
            }

            if (puzzlesCompleted <= 5)
            {
                return "1-5";
            }

            if (puzzlesCompleted <= 25)
            {
                return "6-25";
            }

            if (puzzlesCompleted <= 50)
            {
                return "26-50";
            }

            if (puzzlesCompleted <= 100)
            {
                return "51-100";
            }

            if (puzzlesCompleted <= 200)
            {
                return "101-200";
            }

            return "201+";
        }
    }
}

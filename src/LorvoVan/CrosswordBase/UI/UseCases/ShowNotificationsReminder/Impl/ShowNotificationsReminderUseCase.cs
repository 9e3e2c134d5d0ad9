/*
 * Decides whether to ask the player again to enable notifications, using the ask count and enabled
 * flag from RegisterForNotificationsUseCase and the started-game count.
 */
using Brametor.Common.UseCases.Base.Impl;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UI.UseCases.RegisterForNotifications.Impl;

namespace LorvoVan.CrosswordBase.UI.UseCases.ShowNotificationsReminder.Impl {
    public class ShowNotificationsReminderUseCase : UseCaseBase {
        private readonly RegisterForNotificationsUseCase registerForNotificationsUseCase;
        private readonly ICrosswordGameStatistics statistics;

        public ShowNotificationsReminderUseCase(RegisterForNotificationsUseCase registerForNotificationsUseCase, ICrosswordGameStatistics statistics) {
            this.registerForNotificationsUseCase = registerForNotificationsUseCase;
            this.statistics = statistics;
        }

        public bool TryExecute() {
            int askedToEnableNotificationsCount = registerForNotificationsUseCase.AskedUserToEnableNotifications;
            int startedGames = statistics.StartedGames;
            bool userEnabledNotifications = registerForNotificationsUseCase.UserEnabledNotifications;

            // The first ask comes at 3 or more started games and the second at 15 or more, and
            // only while notifications are off. For example, count 0 with 3 games gives true,
            // count 1 with 10 games gives false, and a count of 2 or more never asks.
            bool notifyToEnableNotificationsPushed = askedToEnableNotificationsCount == 0 && startedGames >= 3 && !userEnabledNotifications
                            || askedToEnableNotificationsCount == 1 && startedGames >= 15 && !userEnabledNotifications;

            if (notifyToEnableNotificationsPushed) {
                // Passing false makes the other use case ask through its output port and raise the
                // count, so the next ask follows the 15-game rule.
                registerForNotificationsUseCase.RegisterForNotifications(false, null);
            }

            return notifyToEnableNotificationsPushed;
        }
    }
}

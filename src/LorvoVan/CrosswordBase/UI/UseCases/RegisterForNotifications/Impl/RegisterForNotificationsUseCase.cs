/*
 * Keeps three facts in player preferences: whether the player has enabled notifications, how many
 * times they were asked, and whether device registration has already run. RegisterForNotifications
 * either enables at once or asks through the output port, counting the question. Enabling
 * registers the device with the remote notification manager only the first time, then sets the
 * subscription. UnregisterForNotifications only turns the subscription off. The constructor moves
 * an older yes/no "asked" flag into the count before any reading of it.
 */
using Brametor.Common.UseCases.Base.Impl;
using Brametor.Common.PushNotifications.API;
using Brametor.Common.Utils;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.UseCases.RegisterForNotifications.Impl {
    public class RegisterForNotificationsUseCase : UseCaseBase {
        // KEYS

        // key that is now used to determine how many times we asked user to enable notifications.
        const string keyAskedUserToEnableNotificationsCount = "mobi.lorvovan.crossword.AskedUserToEnableNotificationsCount";

        /// <summary>
        /// Holds the player's last choice; it is written as true by EnableNotifications and as
        /// false by UnregisterForNotifications.
        /// </summary>
        const string keyUserEnabledNotifications = "mobi.lorvovan.crossword.UserEnabledNotifications";

        /// <summary>
        /// Stored rather than kept in memory, so the device is registered only once even across
        /// restarts.
        /// </summary>
        const string keyRegisterForRemoteNotificationsInvoked = "mobi.lorvovan.crossword.RegisterForRemoteNotificationsInvoked";

        private readonly IRemoteNotificationManager remoteNotificationManager;
        private readonly IRegisterForNotificationsUseCaseOutputPort outputPort;

        public RegisterForNotificationsUseCase(IRemoteNotificationManager remoteNotificationManager, IRegisterForNotificationsUseCaseOutputPort outputPort) {
            this.remoteNotificationManager = remoteNotificationManager;
            this.outputPort = outputPort;

            // Runs before any read of AskedUserToEnableNotifications, so the count reflects the
            // older flag.
            MigrateIfNeeded();
        }

        public int AskedUserToEnableNotifications {
            get {
                return PlayerPrefsHelper.GetInt(keyAskedUserToEnableNotificationsCount);
            }
            private set {
                PlayerPrefsHelper.SetInt(keyAskedUserToEnableNotificationsCount, value);
            }
        }

        public bool UserEnabledNotifications {
            get {
                return PlayerPrefsHelper.GetBool(keyUserEnabledNotifications);
            }
            private set {
                PlayerPrefsHelper.SetBool(keyUserEnabledNotifications, value);
            }
        }

        /// <summary>
        /// With the player's agreement already given, enables notifications at once; otherwise asks
        /// through the output port first, and counts the question. Then calls onFinished.
        /// </summary>
        public void RegisterForNotifications(bool userAgreed, System.Action onFinished) {
            if (userAgreed) {
                EnableNotifications();
                onFinished.InvokeSafely();
                return;
            }
            // Counted before the answer arrives, so declined questions count too;
            // ShowNotificationsReminderUseCase reads this count to decide when to ask again.
            AskedUserToEnableNotifications++;
            // The first callback is the player accepting and the second is declining; both end by
            // calling onFinished.
            outputPort.AskForNotificationsPermissions(() => {
                EnableNotifications();
                onFinished.InvokeSafely();
            }, () => onFinished.InvokeSafely());
        }

        private void EnableNotifications() {
            UserEnabledNotifications = true;
            // The device is registered once; later enables only renew the subscription.
            if (!registerForRemoteNotificationsInvoked) {
                registerForRemoteNotificationsInvoked = true;
                remoteNotificationManager.RegisterForRemoteNotifications();
            }
            // Always passes true here, since the flag was set just above.
            remoteNotificationManager.SetSubscription(UserEnabledNotifications);
        }

        public void UnregisterForNotifications() {
            UserEnabledNotifications = false;
            remoteNotificationManager.SetSubscription(UserEnabledNotifications);
        }

        private bool registerForRemoteNotificationsInvoked {
            get {
                return PlayerPrefsHelper.GetBool(keyRegisterForRemoteNotificationsInvoked);
            }
            set {
                PlayerPrefsHelper.SetBool(keyRegisterForRemoteNotificationsInvoked, value);
            }
        }

        private void MigrateIfNeeded() {
            // Runs only while the count key is absent: an old flag of true becomes a count of 1,
            // and false or missing becomes 0.
            if ( !PlayerPrefs.HasKey(keyAskedUserToEnableNotificationsCount) ) {
                bool oldValue = PlayerPrefsHelper.GetBool("mobi.lorvovan.crossword.AskedUserToEnableNotifications");
                int newValue = oldValue ? 1 : 0;
                PlayerPrefsHelper.SetInt(keyAskedUserToEnableNotificationsCount, newValue);
            }
        }
    }
}

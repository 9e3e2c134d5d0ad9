/*
 * Wires this crossword game's services into the shared context base by overriding its factory
 * methods. It builds the game manager around a push-notification manager that is started first,
 * the HUD helper, the application description and the ads manager. MakeApplication also creates
 * the UI language manager, so UILanguageManager stays null until that method runs. String-helper
 * setup is overridden to do nothing.
 */
using QuaneLio.Common.App;
using QuaneLio.Common.Localization;
using Brametor.Common.Ads.API.Managers;
using Brametor.Common.Ads.Impl.Base.Null;
using Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Interstitial;
using Brametor.Common.Ads.Impl.Native;
using Brametor.Common.Ads.Impl.Native.AdMob;
using Brametor.Common.Ads.Impl.Native.Vungle;
using Brametor.Common.Audio.Impl.Null;
using LorvoVan.CrosswordBase.Context;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.UI.HUDs;
using LorvoVan.CrosswordBase.UI.Language;
using LorvoVan.BrametorCrossword.Ads;
using LorvoVan.BrametorCrossword.App;
using LorvoVan.BrametorCrossword.AWS;
using LorvoVan.BrametorCrossword.Controller.Managers.Impl;
using LorvoVan.BrametorCrossword.PushNotifications;
using LorvoVan.BrametorCrossword.UI;
using LorvoVan.BrametorCrossword.UI.HUDs;
using System.Collections.Generic;

namespace LorvoVan.BrametorCrossword.Context {
    public class BrametorCrosswordContext : CrosswordContextBase {
        public override void Awake() {
            base.Awake();
        }

        /// <summary>
        /// Starts null and is assigned only in MakeApplication.
        /// </summary>
        public override IUILanguageManager UILanguageManager { get; protected set; } = null;

        protected override IGameManager MakeGameManager () {
            RCRemoteNotificationManager pushNotificationsManager =
                new RCRemoteNotificationManager (LocaleHelper);

            // Started here, before construction of the game manager, so it is already running when
            // RCGameManager receives it.
            pushNotificationsManager.Start ();

            // The other arguments are base-context properties; AdsManager.State is dereferenced
            // here, so AdsManager must already exist when this factory runs.
            return new RCGameManager (AppSettingsListener, AppLifecycleManager, TextFileManager, pushNotificationsManager,
                AdsManager.State, AdsStateManager, CrosswordGameStatistics, SceneManager, Analytics, AudioManager);
        }

        protected override CrosswordHUDHelper MakeHUDHelper_New () =>
            new RCHUDHelper (HUDManager_New, AudioManager);

        protected override void SetupStringHelper () { }

        protected override IApplication MakeApplication (LocaleHelper localeHelper) {
            UILanguageManager = new UILanguageManager(localeHelper);

            crosswordApplication = new BrametorCrosswordApplication (localeHelper);
            return crosswordApplication;
        }

        /// <summary>
        /// Keeps the concrete application type alongside the IApplication value the base receives.
        /// </summary>
        private BrametorCrosswordApplication crosswordApplication { get; set; }

        /// <summary>
        /// Only interstitials use a real HeyZap manager; banner, video, rewarded and
        /// background-music slots get Null implementations, and native ads come from the AdMob and
        /// Vungle Android managers.
        /// </summary>
        protected override IManageableAdsManager MakeAdsManager(IAdVisibilityApprover hudAdVisibilityApprover) {
            HeyZapInterstitialAdsManager interstitialAdsManager = new HeyZapInterstitialAdsManager();
            NullBackgroundMusicManager backgroundMusicManager = new NullBackgroundMusicManager();
            NullBannerAdsManager bannerAdsManager = new NullBannerAdsManager();
            NullVideoAdsManager videoAdsManager = new NullVideoAdsManager();            
            NullRewardedAdsManager rewardedAdsManager = new NullRewardedAdsManager();

            List<INativeAdNetworkManager> nativeAdNetworks = new List<INativeAdNetworkManager> {
                new AdMobNativeManagerAndroid(),
                new VungleNativeManagerAndroid()
            };

            // Arguments follow the RCHeyZapAdsManager constructor order, with AdsStateManager
            // serving as the ads state provider.
            return new RCHeyZapAdsManager(AdsStateManager, backgroundMusicManager, bannerAdsManager,
                interstitialAdsManager, videoAdsManager, rewardedAdsManager, nativeAdNetworks);
        }
    }
}

/*
 * Persistent root MonoBehaviour that builds and exposes the game's shared services. Awake creates
 * them in dependency order: installation and ID providers, the lifecycle manager, the cron wrapper
 * bound to it, locale and text helpers, and then the subclass's IApplication, which later steps
 * read. Start, which Unity runs after Awake, wraps the HUD manager in a banner visibility
 * approver, builds and starts the ads manager, and begins logging fullscreen ad events through the
 * Analytics proxy made at the end of Awake. Subclasses fill in the abstract Setup and Make methods
 * and may add analytics services.
 */
using Brametor.Common.Analytics.API;
using Brametor.Common.Analytics.API.Google;
using QuaneLio.Common.App;
using Brametor.Common.Ads.API;
using Brametor.Common.Ads.API.Managers;
using Brametor.Common.Ads.Impl.Base;
using Brametor.Common.Ads.Impl.Base.Analytics;
using Brametor.Common.Ads.Impl.Base.Managers.VisibilityApprovers;
using Brametor.Common.Analytics.Impl;
using Brametor.Common.Analytics.Impl.Google;
using Brametor.Common.Audio.Impl;
using Brametor.Common.Cron.API;
using Brametor.Common.Cron.Impl;
using Brametor.Common.Persistence.API;
using Brametor.Common.Persistence.Impl;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.Install.API;
using Brametor.Common.Install.Impl;
using Brametor.Common.Lifecycle.Impl;
using Brametor.Common.Mono.Impl;
using Brametor.Common.UniqueIdentifier.API;
using Brametor.Common.UniqueIdentifier.Impl;
using Brametor.Common.Utils;
using QuaneLio.Common.Localization;
using UnityEngine;
using System.Collections.Generic;

namespace QuaneLio.Common.Context
{
    public abstract class GameContext : MonoBehaviour
    {
        /// <summary>
        /// Static, so every context shares it, and nothing resets it once OnApplicationQuit sets
        /// it.
        /// </summary>
        public static bool IsApplicationQuitting;
        AdAnalytics adAnalytics;

        protected GameContext()
        {
        }

        public virtual void Awake()
        {
            // Keeps this object, and the services it holds, alive across scene loads.
            DontDestroyOnLoad (gameObject);

            CurrentInstallation = new Installation ();
            UDIDProvider = new UniqueIdentifierProvider ();
            MonoBehaviourManager = MonoBehaviourManager.Make();
            AppLifecycleManager = AppLifecycleManager.Make ();
            // AppCronManager subscribes to this lifecycle manager in its constructor, so the clock
            // starts, updates and stops with the app's lifecycle events.
            Cron = new AppCronManager (AppLifecycleManager, new CronManager());
            LocaleHelper = new LocaleHelper ();
            TextFileManager = new TextFileManager ();
            // Created after LocaleHelper because the subclass receives it, and BaseApplication
            // rejects a null helper.
            Application = MakeApplication(LocaleHelper);

            // The setup hooks run after Application is assigned, so overrides can read it.
            SetupStringHelper();
            SetupScreenOrientation();
            // Must follow MakeApplication, since the flag comes from the new IApplication.
            Input.multiTouchEnabled = Application.IsMultiTouchEnabled;

            // Needs both the application description and this GameObject.
            GoogleAnalytics = new GoogleAnalyticsManager(Application, gameObject);

            MakeAudioManager ();
            HUDManager_New = MakeHUDManager_New ();

            AdsStateManager = new AdsStateManager ();

            // AnalyticsServices is read once here; with the default override the proxy is built
            // from an empty list.
            Analytics = new AnalyticsProxy(AnalyticsServices);
        }

        public virtual void Start()
        {
            IHUDManager hudManager = HUDManager_New;
            // Built in Start rather than in Awake, so the HUD manager created in Awake already
            // exists.
            HUDBannerAdVisibilityApprover hudAdVisibilityApprover = new HUDBannerAdVisibilityApprover(hudManager);

            IManageableAdsManager adsManager = MakeAdsManager(hudAdVisibilityApprover);
            adsManager.Start();
            // AdsManager is assigned only after the manager's Start returns, so it stays null if
            // that call throws.
            this.AdsManager = adsManager;
            // Uses Analytics from Awake together with the ads manager's fullscreen visibility and
            // click sources, so it must come after AdsManager is assigned.
            adAnalytics = new AdAnalytics(Analytics, AdsManager.FullscreenAdVisibility, AdsManager.FullscreenAdClicks);
            adAnalytics.StartLoggingFullscreenAdEvents();
        }


        public virtual void OnApplicationPause (bool applicationPaused)
        {
        }

        public virtual void OnApplicationQuit()
        {
            IsApplicationQuitting = true;
        }

        #region Setup
        protected abstract void SetupScreenOrientation();
        protected abstract void SetupStringHelper ();
        #endregion

        #region Make
        protected abstract IApplication MakeApplication (LocaleHelper localeHelper);

        protected abstract IManageableAdsManager MakeAdsManager(IAdVisibilityApprover hudAdVisibilityApprover);

        protected virtual IList<IAnalytics> AnalyticsServices 
        {
            // Returns a new empty list on each read; overrides supply the services passed to
            // AnalyticsProxy.
            get { return new List<IAnalytics>(); }
        }

        protected abstract AudioManagerBase MakeAudioManager ();

        protected abstract IHUDManager MakeHUDManager_New ();
        #endregion

        #region Properties
        protected IGoogleAnalytics GoogleAnalytics{ get; private set;}
        
        protected ITextFileManager TextFileManager { get; private set; }

        protected IAdsStateManager AdsStateManager { get; private set; }

        public IInstallation CurrentInstallation { get; private set; }

        public IUniqueIdentifierProvider UDIDProvider { get; private set; }

        public MonoBehaviourManager MonoBehaviourManager { get; private set; }

        public AppLifecycleManager AppLifecycleManager { get; private set; } 

        public ICron Cron { get; private set; }

        public LocaleHelper LocaleHelper { get; private set; }

        public IApplication Application { get; private set; }

        public IAdsManager AdsManager { get; private set; }

        public IAnalytics Analytics { get; private set; }

        public IHUDManager HUDManager_New { get; private set; }
        #endregion
    }
}

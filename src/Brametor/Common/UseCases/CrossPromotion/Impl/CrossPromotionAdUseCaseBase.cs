/*
 * Runs a cross-promotion ad over an output port. Start checks four gates, then asks a fresh
 * CrossPromotionAdProvider, built from the system language provider and the subclass's ad list,
 * for one ad and remembers it. Stop forgets that ad and hides the view. The view's click event,
 * subscribed in RegisterForEvents, opens the remembered ad's store URL. Subclasses supply the ad
 * list and the source app, and may override the readiness check.
 */
using System;
using System.Collections.Generic;
using Brametor.Common.Ads.API;
using Brametor.Common.App;
using Brametor.Common.AppLocalization;
using Brametor.Common.CrossPromotion.API;
using Brametor.Common.CrossPromotion.Impl;
using Brametor.Common.Device;
using Brametor.Common.Settings.API;
using Brametor.Common.Settings.Impl;
using Brametor.Common.UseCases.CrossPromotion.API;
using Brametor.Common.WebBrowser.Impl;

namespace Brametor.Common.UseCases.CrossPromotion.Impl
{
    /// <summary>
    /// Shows one sister-app ad, picked by a CrossPromotionAdProvider among the apps not installed,
    /// when ads are not removed, the "cross_promotion" setting is on and the subclass is ready (on a
    /// tablet only, when so built). A tap opens the app's store page.
    /// </summary>
    public abstract class CrossPromotionAdUseCaseBase : ICrossPromotionAdUseCaseInputPort
    {
        /// <summary>
        /// The name under which the app settings enable or disable this feature.
        /// </summary>
        private const string UseCaseName = "cross_promotion";

        private readonly ISystemLanguageProvider systemLanguageProvider;
        private readonly IAdsStateProvider adsStateProvider;
        private readonly IAppSettingsListener appSettings;
        private readonly ICrossPromotionAdUseCaseOutputPort outputPort;
        private readonly bool isTabletOnly;
        /// <summary>
        /// Null until Start picks an ad and again after Stop, so a click outside that window opens
        /// nothing.
        /// </summary>
        private ICrossPromotionAd shownAd;

        protected CrossPromotionAdUseCaseBase(ISystemLanguageProvider systemLanguageProvider, IAdsStateProvider adsStateProvider,
            IAppSettingsListener appSettings, ICrossPromotionAdUseCaseOutputPort outputPort, bool isTabletOnly)
        {
            this.systemLanguageProvider = systemLanguageProvider;
            this.adsStateProvider = adsStateProvider;
            this.appSettings = appSettings;
            this.outputPort = outputPort;
            this.isTabletOnly = isTabletOnly;
        }

        /// <summary>
        /// The app that shows the ads.
        /// </summary>
        public abstract LorvoVanAppNumber Source { get; }

        protected abstract List<ICrossPromotionAd> CrossPromotionAds { get; }

        /// <summary>
        /// Defaults to true; a subclass can override this to hold ads back until it is ready.
        /// </summary>
        protected virtual bool ReadyToShowAds
        {
            get { return true; }
        }

        public void RegisterForEvents()
        {
            outputPort.AdClicked += HandleAdClicked;
        }

        public void UnregisterForEvents()
        {
            outputPort.AdClicked -= HandleAdClicked;
        }

        public void Start()
        {
            // If any gate fails, Start returns before asking for an ad, so nothing is shown and
            // shownAd keeps its current value.
            if (adsStateProvider.IsAdsRemoved || !ReadyToShowAds || (isTabletOnly && !DeviceHelper.IsTablet) || !appSettings.IsUseCaseEnabled(UseCaseName))
                return;

            // A new provider is built on each Start, so it always works from the current ad list
            // and language.
            shownAd = new CrossPromotionAdProvider(systemLanguageProvider, CrossPromotionAds).GetCrossPromotionAdOrDefault();
            // The provider can return null when no ad qualifies; then nothing is shown and a click
            // does nothing.
            if (shownAd != null)
                outputPort.ShowAd(shownAd);
        }

        public void Stop()
        {
            shownAd = null;
            outputPort.HideAd();
        }

        private void HandleAdClicked(object sender, EventArgs e)
        {
            if (shownAd != null)
                WebBrowserHelper.OpenURL(shownAd.StoreURL);
        }
    }
}

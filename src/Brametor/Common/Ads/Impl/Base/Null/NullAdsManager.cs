/*
 * Builds a do-nothing ads manager whose banner, interstitial, video and rewarded parts are null
 * implementations. It also combines the three fullscreen managers into shared visibility and click
 * providers. Start and SetSoundEnabled do nothing and the back button is never consumed, so code
 * written against IAdsManager runs unchanged with no ad network behind it.
 */
using Brametor.Common.Ads.API;
using Brametor.Common.Ads.API.Banner;
using Brametor.Common.Ads.API.Fullscreen.Interstitial;
using Brametor.Common.Ads.API.Fullscreen.Rewarded;
using Brametor.Common.Ads.Impl.Base.Fullscreen;

namespace Brametor.Common.Ads.Impl.Base.Null
{
	public abstract class NullAdsManager : IAdsManager, IAdBackButtonHandler, IAdOptionsManager
	{
		#region properties..

		public IAdsStateProvider State { get; private set; }
		public IBannerAdsManager Banner { get;  private set; }
		public IInterstitialAdsManager Interstitial { get; private set; }
		public IInterstitialAdsManager Video { get; private set; }
		public IRewardedInterstitialAdsManager Rewarded { get; private set; }
		public IAdVisibilityProvider FullscreenAdVisibility { get; private set; }
		public IAdClickProvider FullscreenAdClicks { get; private set; }

		#endregion //..properties


		#region creation..

		protected NullAdsManager()
		{
			State = new NullAdsStateProvider();

			Banner = new NullBannerAdsManager();

			Interstitial = new NullInterstitialAdsManager();
			Video = new NullVideoAdsManager();
			Rewarded = new NullRewardedAdsManager();
			
			// The same three managers go into both lists. These initializers compile only because
			// the manager interfaces are also visibility and click providers.
			var fullscreenVisibilityProviders = new System.Collections.Generic.List<IAdVisibilityProvider>
			{
				Interstitial,
				Video,
				Rewarded
			};
			FullscreenAdVisibility = new FullscreenAdVisibilityProvider(fullscreenVisibilityProviders);

			var fullscreenClickProviders = new System.Collections.Generic.List<IAdClickProvider>
			{
				Interstitial,
				Video,
				Rewarded
			};
			FullscreenAdClicks = new FullscreenAdClickProvider(fullscreenClickProviders);
		}

		#endregion //..creation


		#region IAdsManager..

		public void Start()
		{

		}

		#endregion //..IAdsManager


		#region IAdBackButtonHandler..

		/// <summary>
		/// Returns false on every press, since nothing here is ever shown to dismiss.
		/// </summary>
		public bool OnBackPressed()
		{
			return false;
		}

		#endregion //..IAdBackButtonHandler


		#region IAdOptionsManager..
		
		public void SetSoundEnabled(bool enabled)
		{

		}

		#endregion //..IAdOptionsManager
	}
}

/*
 * Display strategy for vignette ads: it passes the app session to its base and supplies, through
 * AdKey, the constant key the base strategy uses.
 */
using Brametor.Common.Ads.API.Fullscreen.Interstitial;
using Brametor.Common.Ads.Impl.Base.Fullscreen.Strategies;
using Brametor.Common.Lifecycle.API;

namespace Brametor.Common.Ads.Impl.Base.Fullscreen.Interstitial.Strategies
{
	public abstract class VignetteDisplayStrategy : FullscreenAdDisplayStrategyBase
	{
		protected VignetteDisplayStrategy(IAppSession appSession) : base(appSession)
		{
		}

		#region Overrides of AdStrategyBase

		protected override string AdKey
		{
			get { return ADKEY; } 
		}
		#endregion

		private const string ADKEY = "com.lorvovan.common.advertising.strategy.Vignette";
	}
}

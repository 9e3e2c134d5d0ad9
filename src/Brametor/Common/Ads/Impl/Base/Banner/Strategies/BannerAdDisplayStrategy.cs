/*
 * Specializes the base display strategy for banners with a fixed key string, passing the app
 * session straight through.
 */
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Ads.API.Banner.Strategies;
using Brametor.Common.Ads.Impl.Base.Strategies;

namespace Brametor.Common.Ads.Impl.Base.Banner.Strategies  {
	public abstract class BannerAdDisplayStrategy : AdDisplayStrategyBase, IBannerAdDisplayStrategy {

		protected override string AdKey { get { return "com.lorvovan.common.advertising.strategy.Banner"; } }
		
		protected BannerAdDisplayStrategy(IAppSession appSession) : base(appSession) {
		}
	}

}

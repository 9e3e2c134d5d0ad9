/*
 * Fullscreen layer of the display strategy hierarchy: it passes the app session to the base and
 * adds the fullscreen strategy interface with no other behavior.
 */
using Brametor.Common.Ads.API.Fullscreen.Strategies;
using Brametor.Common.Ads.Impl.Base.Strategies;
using Brametor.Common.Lifecycle.API;

namespace Brametor.Common.Ads.Impl.Base.Fullscreen.Strategies
{
	public abstract class FullscreenAdDisplayStrategyBase : AdDisplayStrategyBase, IFullscreenAdDisplayStrategy	
	{
		protected FullscreenAdDisplayStrategyBase(IAppSession appSession) : base(appSession)
		{
		}
	}
}

/*
 * Load and display states of a single ad, beginning with None.
 */
namespace Brametor.Common.Ads.Impl.Base
{
    public enum AdState
	{
		None,
		Loading,
		FailedToLoad,
		Shown,
		Hidden
	}
}

/*
 * A banner-only ad display strategy that adds no members of its own.
 */
using Brametor.Common.Ads.API.Strategies;

namespace Brametor.Common.Ads.API.Banner.Strategies
{
    public interface IBannerAdDisplayStrategy : IAdDisplayStrategy
    {
    }
}

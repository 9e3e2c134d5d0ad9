/*
 * A fullscreen-only ad display strategy that adds no members of its own.
 */
using Brametor.Common.Ads.API.Strategies;

namespace Brametor.Common.Ads.API.Fullscreen.Strategies
{
    public interface IFullscreenAdDisplayStrategy : IAdDisplayStrategy
    {
    }
}

using Brametor.Common.Ads.API.Fullscreen.Commands;

namespace Brametor.Common.Ads.API.Fullscreen.Rewarded.Commands
{
    /// <summary>
    /// A show command that the rewarded queue accepts.
    /// </summary>
    public interface IShowRewardedInterstitialAdCommand : IShowFullscreenAdCommand
    {
    }
}

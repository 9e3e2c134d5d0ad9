/*
 * Banner destroy command, started with Start; it inherits the Finished event from the base ad
 * command.
 */
using Brametor.Common.Ads.API.Commands;

namespace Brametor.Common.Ads.API.Banner.Commands
{
    public interface IDestroyBannerAdCommand : IAdCommand
	{
        void Start();
	}
}

/*
 * Screen edge where a banner is placed: top or bottom.
 */
namespace Brametor.Common.Ads.API.Banner
{
    public enum BannerShowPosition
    {
        Top,
        Bottom
    }
}

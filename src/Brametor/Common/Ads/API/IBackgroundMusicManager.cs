/*
 * Allows or disallows background music through a single boolean setter.
 */
namespace Brametor.Common.Ads.API
{
    public interface IBackgroundMusicManager
    {
        void SetBackgroundMusicAllowed(bool allowed);
    }
}

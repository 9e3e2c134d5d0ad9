/*
 * Turns ad sound on or off through a single boolean setter.
 */
namespace Brametor.Common.Ads.API
{
    public interface IAdOptionsManager
    {
        void SetSoundEnabled(bool enabled);
    }
}

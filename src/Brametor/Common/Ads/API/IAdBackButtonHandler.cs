/*
 * Lets ads react to the back button, and returns a bool result.
 */
namespace Brametor.Common.Ads.API
{
    public interface IAdBackButtonHandler
    {
        bool OnBackPressed();
    }
}

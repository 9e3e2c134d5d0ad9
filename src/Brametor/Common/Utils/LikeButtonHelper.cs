using Brametor.Common.InterApp;

namespace Brametor.Common.Utils
{
    /// <summary>
    /// The Like button opens the company's profile: on Facebook, or on Twitter when asked.
    /// </summary>
    public static class LikeButtonHelper
    {
        public static void HandleLikeButtonClicked(bool openTwitter)
        {
            var action = openTwitter ? LikeAction.OpenTwitter : LikeAction.OpenFacebook;
            InterAppHelper.OpenAppLink(action == LikeAction.OpenTwitter
                ? InterAppLinkFactory.MakeLorvoVanProfileOnTwitter()
                : InterAppLinkFactory.MakeLorvoVanProfileOnFacebook());
        }
    }
}

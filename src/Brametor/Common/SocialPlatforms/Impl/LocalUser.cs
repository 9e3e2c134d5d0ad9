/*
 * Mutable holder for the local player's authentication flag, ID and social platform, starting
 * unauthenticated with an empty ID and an Unknown platform.
 */
using Brametor.Common.SocialPlatforms.API;

namespace Brametor.Common.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser, IUserProfile
    {
        #region Methods
        public LocalUser()
        {
            ID = string.Empty;
            Platform = SocialPlatform.Unknown;
        }
        #endregion

        #region ILocalUser
        public bool IsAuthenticated { get; set; }
        #endregion

        #region IUserProfile
        public string ID { get; set; }

        public SocialPlatform Platform { get; set; }
        #endregion
    }
}

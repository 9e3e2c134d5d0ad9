/*
 * A local user profile that also reports whether it is authenticated.
 */
namespace Brametor.Common.SocialPlatforms.API
{
    public interface ILocalUser : IUserProfile
    {
        bool IsAuthenticated { get; }
    }
}

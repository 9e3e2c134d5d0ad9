/*
 * User identity: an id string and the social platform it belongs to.
 */
namespace Brametor.Common.SocialPlatforms.API
{
    public interface IUserProfile
    {
        string ID { get; }
        SocialPlatform Platform { get; }
    }
}

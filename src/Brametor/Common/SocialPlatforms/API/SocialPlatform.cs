/*
 * Social platforms numbered from 1, with 999 for unknown.
 */
namespace Brametor.Common.SocialPlatforms.API
{
    public enum SocialPlatform
    {
        Facebook = 1,
        GameCenter = 2,
        PlayGames = 3,
        GameCircle = 4,
        Unknown = 999
    }
}

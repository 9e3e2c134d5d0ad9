/*
 * Settings backend environment: live or staging.
 */
namespace Brametor.Common.Settings.Impl.Http
{
    public enum Ambient
    {
        Live,
        Staging
    }
}

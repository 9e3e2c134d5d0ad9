/*
 * Settings API versions; V1 is the only one defined.
 */
namespace Brametor.Common.Settings.Impl.Http
{
    public enum APIVersion
    {
        V1
    }
}

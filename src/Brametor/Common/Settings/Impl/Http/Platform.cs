/*
 * Target platform for settings requests: iOS or Android.
 */
namespace Brametor.Common.Settings.Impl.Http
{
    public enum Platform
    {
        IOS,
        Android
    }
}

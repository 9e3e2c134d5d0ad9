/*
 * Reports the current app platform, which is always Android here regardless of the actual runtime
 * platform.
 */
namespace QuaneLio.Common.App
{
    public static class AppPlatformHelper
    {
        public static AppPlatform CurrentAppPlatform
        {
            get { return AppPlatform.Android; }
        }
    }
}

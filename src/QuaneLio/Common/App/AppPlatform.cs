/*
 * App platform codes starting from 0, with 999 for unknown.
 */
namespace QuaneLio.Common.App
{
    public enum AppPlatform
    {
        Android = 0,
        IOS = 1,
        WebPlayer = 2,
        WindowsPhone8 = 3,
        Unknown = 999
    }
}

/*
 * Factory that produces app settings requests.
 */
namespace Brametor.Common.Settings.API
{
    public interface IAppSettingsRequestFactory
    {
        IAppSettingsRequest MakeAppSettingsRequest();
    }
}

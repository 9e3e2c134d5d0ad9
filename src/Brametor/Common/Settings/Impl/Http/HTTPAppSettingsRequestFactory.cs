/*
 * Creates one new HTTPAppSettingsRequest per call for a fixed app and ambient, passing the current
 * platform and device type.
 */
using UnityEngine;
using Brametor.Common.App;
using Brametor.Common.Settings.API;
using QuaneLio.Common.App;

namespace Brametor.Common.Settings.Impl.Http
{
    public class HTTPAppSettingsRequestFactory : IAppSettingsRequestFactory
    {
        #region Members
        private readonly LorvoVanAppNumber app;
        private readonly Ambient ambient;
        #endregion

        #region Methods
        public HTTPAppSettingsRequestFactory(LorvoVanAppNumber app, Ambient ambient = Ambient.Live)
        {
            this.app = app;
            this.ambient = ambient;
            // Staging is allowed but logs a warning at construction; Live, the default, logs
            // nothing.
            if (this.ambient == Ambient.Staging)
            {
                Debug.LogWarning(string.Format("HTTPAppSettingsRequestFactory is using ambient == {0}. This must not be used in production builds.", this.ambient));
            }
        }

        public IAppSettingsRequest MakeAppSettingsRequest()
        {
            return new HTTPAppSettingsRequest(app, this.ambient, GetPlatform(), GetDeviceType());
        }

        private static Platform GetPlatform()
        {
            return Platform.Android;
        }

        private static QuaneLio.Common.App.DeviceType GetDeviceType()
        {
            return DeviceTypeHelper.CurrentDeviceType;
        }
        #endregion
    }
}

/*
 * Classifies the device as Tablet when DeviceHelper.IsTablet is true and as Phone otherwise,
 * checking again on each read.
 */
using Brametor.Common.Device;

namespace QuaneLio.Common.App
{
    public static class DeviceTypeHelper
    {
        public static DeviceType CurrentDeviceType
        {
            get
            {
                if (DeviceHelper.IsTablet)
                {
                    return DeviceType.Tablet;
                }
                return DeviceType.Phone;
            }
        }
    }
}

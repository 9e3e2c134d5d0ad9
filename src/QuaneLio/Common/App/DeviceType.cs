/*
 * Device form factor codes starting from 1, with 999 for unknown.
 */
namespace QuaneLio.Common.App
{
    public enum DeviceType
    {
        Phone = 1,
        Tablet = 2,
        Phablet = 3,
        Unknown = 999
    }
}

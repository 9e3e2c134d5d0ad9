/*
 * Localized text lookup, and formatting with params arguments.
 */
namespace QuaneLio.Common.Localization
{
    public interface ILocaleHelper
    {
        string GetText(string str);
        string Format(string fmt, params object[] args);
    }
}

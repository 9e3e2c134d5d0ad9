/*
 * Three supported culture locales, and a helper that reports the current one.
 */
namespace Brametor.Common.Locale.API
{
    public enum CultureLocale
    {
        EN_US,
        EN_UK,
        PT
    }

    public interface ICultureLocaleHelper
    {
        CultureLocale CurrentCultureLocale { get; }
    }
}

/*
 * Google Analytics wrapper for screen views and for events with a category, action, label and
 * value.
 */
namespace Brametor.Common.Analytics.API.Google
{
    public interface IGoogleAnalytics
    {
        void LogScreen(string title);
        void LogEvent(string eventCategory, string eventAction, string eventLabel, long value);
    }
}

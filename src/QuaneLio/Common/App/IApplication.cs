namespace QuaneLio.Common.App
{
    /// <summary>
    /// Read-only app metadata. AppNumber uses the enum from the Brametor namespace.
    /// </summary>
    public interface IApplication
    {
        string ApplicationName { get; }
        string BundleID { get; }
        string IconURL { get; }
        Brametor.Common.App.LorvoVanAppNumber AppNumber { get; }        
        string Version { get; }
        string PrivacyPolicyURL { get; }
        string ContactEmailAddress { get; }
        bool IsMultiTouchEnabled { get; }
        string GoogleAnalyticsTrackingID { get; }
        string GoogleAnalyticsApplicationName { get; }
    }
}

/*
 * A do-nothing implementation of IRemoveAdsReminderUseCase. Each of its four members has an empty
 * body, so it can be supplied wherever the interface is required and it never shows or tracks a
 * reminder.
 */
using LorvoVan.CrosswordBase.UI.UseCases.RemoveAdsReminder.API;
using Brametor.Common.Analytics.API;

namespace LorvoVan.BrametorCrossword.UI.UseCases.RemoveAdsReminder.Impl
{
    public class NullRemoveAdsReminderUseCase : IRemoveAdsReminderUseCase
    {
        /*-------------------------------------------------------------------------------------------------------------
         * 
         * PUBLIC METHODS
         * 
         *------------------------------------------------------------------------------------------------------------*/
        public void RegisterForEvents()
        {
            // intentionally do nothing
        }

        /// <summary>
        /// Unregistering has no effect, so it is harmless even if RegisterForEvents was never
        /// called.
        /// </summary>
        public void UnregisterForEvents()
        {
            // intentionally do nothing
        }

        /// <summary>
        /// With Start empty, this type never begins any reminder flow.
        /// </summary>
        public void Start()
        {
            // intentionally do nothing
        }

        /// <summary>
        /// Clicks are ignored and reported nowhere.
        /// </summary>
        public void NotifyRemoveAdsButtonClicked()
        {
            // intentionally do nothing
        }
    }
}

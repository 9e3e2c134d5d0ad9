/*
 * INativeContentDisplayingManager whose SetNativeUIContentHidden does nothing, so callers can hold
 * a manager without null checks.
 */
using Brametor.Common.UI.API;

namespace QuaneLio.Common.UI.Impl.Null
{
    public class NullNativeContentDisplayingManager : INativeContentDisplayingManager
    {
        #region INativeContentDisplayingManager implementation

        public void SetNativeUIContentHidden(bool hidden)
        {
        }

        #endregion
    }
}

/*
 * Hides or shows native UI content through a single boolean setter.
 */
namespace Brametor.Common.UI.API
{
    public interface INativeContentDisplayingManager
	{
		void SetNativeUIContentHidden(bool hidden);
	}
}

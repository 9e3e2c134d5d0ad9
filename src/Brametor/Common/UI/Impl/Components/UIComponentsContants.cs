/*
 * Panel depth constants, ordered from the interaction blocker at the top, then HUD and popover,
 * down to built-in components.
 */
namespace Brametor.Common.UI.Impl.Components
{
    public static class UIComponentsContants
    {
        public const int UIInteractionBlockerPanelDepth = 999;

        public const int HUDPanelDepth = 998;
        public const int PopoverDepth = 997;
        public const int BuiltInComponentDepth = 900;
    }
}

/*
 * Names the two directions navigation can move; there is no neutral value.
 */
namespace LorvoVan.CrosswordBase.Controller.Impl
{
    public enum NavigationDirection
    {
        Forward,
        Backwards
    }
}

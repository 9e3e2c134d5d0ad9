/*
 * Names the three scenes: main menu, pack menu and gameplay.
 */
namespace LorvoVan.CrosswordBase.Scenes.API
{
    public enum CrosswordScene
    {
        MainMenu,
        PackMenu,
        Gameplay
    }
}

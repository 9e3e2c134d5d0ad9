/*
 * Declares a player's progress on one entry: its number, orientation and a settable fill count.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Model.UserData.API
{
    public interface IUserEntry
    {
        int Number { get; }
        EntryOrientation Orientation { get; }
        int FillCount { get; set; }
    }
}

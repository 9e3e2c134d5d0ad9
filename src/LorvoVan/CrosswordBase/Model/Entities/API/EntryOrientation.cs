/*
 * The two word directions in a grid, used by entries, clues and cells.
 */
namespace LorvoVan.CrosswordBase.Model.Entities.API
{
    public enum EntryOrientation
    {
        Across,
        Down
    }
}

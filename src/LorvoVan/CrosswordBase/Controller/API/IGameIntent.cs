/*
 * Declares what a game session targets: the puzzle's metadata and whether it is scorable and
 * playable.
 */
using LorvoVan.CrosswordBase.Model.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.API
{
    public interface IGameIntent
    {
        ICrosswordPuzzleMetadata PuzzleMetadata { get; }
        bool Scorable { get; }
        bool Playable { get; }
    }
}

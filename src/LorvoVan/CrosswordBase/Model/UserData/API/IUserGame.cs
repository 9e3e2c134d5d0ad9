/*
 * Declares one player's game: their puzzle state, user id, current orientation and selection,
 * error count, read-only fill progress, score and time.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Model.UserData.API
{
    public interface IUserGame : IScorableGame, ITimedGame
    {
        IUserPuzzle Puzzle { get; }
        string UserID { get; }
        EntryOrientation CurrentOrientation { get; set; }
        Position CurrentSelectionPosition { get; set; }
        int CellErrorsCount { get; set; }
        int FillProgress { get; }
    }
}

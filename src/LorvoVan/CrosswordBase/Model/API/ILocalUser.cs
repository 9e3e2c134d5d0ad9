/*
 * Declares the local player's profile, which ILocalUserStorage loads and saves. It holds the user
 * id, product and pack ids, score through IScorableUser, and the pack filter. It also holds the
 * last played pack and puzzle, the gameplay option flags, and the chosen look-up source and
 * appearance.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Filters.API;

namespace LorvoVan.CrosswordBase.Model.API
{
    /// <summary>
    /// Three reveal item kinds, at the same granularities as IGameplayController's reveal methods:
    /// letter, word and whole grid.
    /// </summary>
    public enum InventoryItem
    {
        RevealLetter,
        RevealWord,
        RevealAll
    }

    public interface ILocalUser : IScorableUser
    {
        string UserID { get;  }
        IList<string> ProductsIds { get; }
        IList<string> PackIds { get; }
        ShowPacksFilter ShowPacksFilter { get; set; }
        string LastPlayedPackId { get; set; }
        string LastPlayedPuzzleId { get; set; }
        bool TimerEnabled { get; set; }
        bool CellAnimationsEnabled { get; set; }
        bool SkipFilledCells { get; set; }
        bool ShowAnswerLength { get; set; }
        bool LockCorrectWords { get; set; }
        bool ShowErrors { get; set; }
        /// <summary>
        /// These are strings; ILookUpSource and IGameplayAppearance each expose a string Id.
        /// </summary>
        string LookUpSource { get; set; }
        string GameplayAppearance { get; set; }
    }
}

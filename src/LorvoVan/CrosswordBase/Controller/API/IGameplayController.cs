/*
 * Declares the controller for one crossword session. It takes player input (cell and clue
 * selection, navigation, letter entry, deletion, error clearing and reveals), and exposes the
 * grid, score, timer and progress counts. It raises events when those values change. Start is a
 * separate call from construction, and pausing goes through SetPaused. Because it extends
 * IDisposable, whoever holds it disposes of it.
 */
using System;
using LorvoVan.CrosswordBase.Controller.API.Clue;
using LorvoVan.CrosswordBase.Controller.API.Score;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.LookUp.API;
using LorvoVan.CrosswordBase.Model.UserData.API.Managers;

namespace LorvoVan.CrosswordBase.Controller.API
{
    public interface IGameplayController:IDisposable
    {
        void Start();
        void SetPaused(bool paused);
        void SelectCell(int row, int column);
        void SelectClue(IGameClue clue);
        void ToggleOrientation();
        void NavigateToPreviousWord();
        void NavigateToNextWord();
        void NavigateToPreviousLetter();
        void NavigateToNextLetter();
        void SetLetter(char letter);
        void Delete();
        void ClearErrors();
        /// <summary>
        /// Unlike the other input methods, the three reveal methods return a bool that callers can
        /// check.
        /// </summary>
        bool RevealCurrentLetter();
        bool RevealCurrentWord();
        bool RevealAll();
        bool ShowErrors { get; set; }
        void HandleGamePaused();
        void HandleGameClosed();


        IGamePuzzle GamePuzzle { get; }
        EntryOrientation MainOrientation { get; }
        ILookUpParams CurrentLookUpParams { get; }
        ICrosswordGameScore Score { get; }
        /// <summary>
        /// This is play time in milliseconds; ITimedGame stores a settable value of the same name
        /// on the user game.
        /// </summary>
        int TotalMilliseconds { get; }
        int EntriesCount { get; }
        /// <summary>
        /// These counts pair with CompletedEntriesCountChanged, BlankCellCountChanged and
        /// IncorrectCellCountChanged below.
        /// </summary>
        int CompletedEntriesCount { get; }
        int BlankCellCount { get; }
        int IncorrectCellCount { get; }


        event EventHandler CompletedEntriesCountChanged;
        event EventHandler BlankCellCountChanged;
        event EventHandler IncorrectCellCountChanged;
        event EventHandler MainOrientationChanged;
        event EventHandler<ClueSelectedEventArgs> ClueSelected;
        event EventHandler<CluesChangedEventArgs> CluesChanged;
        event EventHandler EntryCompleted;
        event EventHandler GameStarted;
        event EventHandler<PuzzleFilledIncorrectlyEventArgs> GameFilledIncorrectly;
        event EventHandler ScoreChanged;
        event EventHandler LetterSetDenied;
    }
}

/*
 * Runs one crossword play session. It loads the puzzle and the saved user game, wraps them in a
 * GamePuzzle, and then turns input (selection, typing, deleting, revealing, navigation) into cell
 * changes. After each letter change it recounts blank and incorrect cells, raises change events,
 * and detects completion or a wrongly filled grid. Selection state, meaning the selected cell, the
 * orientation and the main and secondary entries derived from them, is shared by every method and
 * is written back to the user game on each selection. Navigation is handed to command objects that
 * report back through this controller as their output port. Start must be called before play, and
 * Dispose detaches all event subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Controller.API.Clue;
using LorvoVan.CrosswordBase.Controller.API.Score;
using LorvoVan.CrosswordBase.Controller.Commands.Navigate.Impl;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Clues;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;
using LorvoVan.CrosswordBase.Controller.Impl.Managers;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.LookUp.API;
using LorvoVan.CrosswordBase.Model.LookUp.Impl;
using LorvoVan.CrosswordBase.Model.UserData.API;

namespace LorvoVan.CrosswordBase.Controller.Impl {
    /// <summary>
    /// Also acts as the navigation commands' output port and as a cell selector, so navigation
    /// results come back through SelectCell(IGameCell) and Select.
    /// </summary>
    public class GameplayController : IGameplayController, INavigateCommandOutputPort, ICellSelector, IDisposable {
        public event EventHandler MainOrientationChanged;
        public event EventHandler CompletedEntriesCountChanged;
        public event EventHandler BlankCellCountChanged;
        public event EventHandler IncorrectCellCountChanged;
        public event EventHandler<ClueSelectedEventArgs> ClueSelected;
        public event EventHandler<CluesChangedEventArgs> CluesChanged;
        public event EventHandler EntryCompleted;
        public event EventHandler GameStarted;
        public event EventHandler<PuzzleFilledIncorrectlyEventArgs> GameFilledIncorrectly;
        public event EventHandler ScoreChanged;
        public event EventHandler LetterSetDenied;

        /// <summary>
        /// Backing fields for the public count properties; Start writes them directly, so no change
        /// events fire for the restored values.
        /// </summary>
        private int _completedEntriesCount;
        private int _blankCellCount;
        private int _incorrectCellCount;
        /// <summary>
        /// Number of letter entries that produced an incorrect value; mirrored into the user game
        /// through CellErrorsCount.
        /// </summary>
        private int _cellErrorsCount;
        private IGameplayControllerOutputPort outputPort;
        private readonly IPackGameIntent currentGame;
        private readonly IGameManager gameManager;
        private readonly GameplayScoreManager scoreManager;
        private readonly GameplayTimeManager timeManager;
        private readonly IAcrossPuzzle modelPuzzle;
        private readonly GamePuzzle gamePuzzle;
        private readonly IUserGame userGame;
        private EntryOrientation _currentOrientation;
        private GameWhiteSquareCell currentSelectedCell;
        /// <summary>
        /// Cleared only while RevealAll runs, so entries completed by revealing earn no score.
        /// </summary>
        private bool scoringEnabled;
        /// <summary>
        /// True from HandleGameStarted until completion; it keeps the completion coroutine from
        /// being started more than once.
        /// </summary>
        private bool gameStarted;
        /// <summary>
        /// Counts calls to HandleCellLetterUpdated and drives the periodic progress notification.
        /// </summary>
        private int cellLetterUpdateCount;

        /// <summary>
        /// Order matters here: gamePuzzle has to exist before the Register calls, because they
        /// subscribe to its cells and entries.
        /// </summary>
        public GameplayController(IGameManager gameManager, IGameplayControllerOutputPort outputPort) {
            this.gameManager = gameManager;
            this.outputPort = outputPort;
            currentGame = gameManager.CurrentGame;
            modelPuzzle = gameManager.LoadAcrossPuzzle(currentGame.PuzzleMetadata);
            userGame = gameManager.LoadUserGame(modelPuzzle);
            gamePuzzle = new GamePuzzle(modelPuzzle, userGame.Puzzle, gameManager.GameOptions);
            scoreManager = new GameplayScoreManager(userGame);
            timeManager = new GameplayTimeManager(userGame);
            RegisterForCellEvents();
            RegisterForScoreManagerEvents();
            RegisterForTimeManagerEvents();
            RegisterForEntriesEvents();
            scoringEnabled = true;
        }

        #region Public Methods

        /// <summary>
        /// Restores the saved orientation and selection, recomputes every count from the grid,
        /// starts the timer and raises GameStarted. If the restored grid is already full but wrong,
        /// GameFilledIncorrectly is raised at once.
        /// </summary>
        public void Start() {
            // Assigned to the backing field so that restoring the orientation raises no
            // MainOrientationChanged.
            _currentOrientation = userGame.CurrentOrientation;
            var position = userGame.CurrentSelectionPosition;
            SelectCell(position.Row, position.Column);
            var puzzleFillState = GetPuzzleFillState();
            _blankCellCount = puzzleFillState.BlankCellCount;
            _incorrectCellCount = puzzleFillState.IncorrectCellCount;
            _completedEntriesCount = GetCompletedEntriesCount();
            UpdateShowErrors();
            // The setter also writes the value back to the user game, which here is the same
            // value.
            CellErrorsCount = userGame.CellErrorsCount;
            OnScoreChanged(EventArgs.Empty);
            HandleGameStarted();
            var gameFilledIncorrectlyState = GetPuzzleFilledIncorrectlyState(puzzleFillState);
            if (gameFilledIncorrectlyState != null) {
                HandleGameFilledIncorrectly(gameFilledIncorrectlyState);
            }
        }

        public void SetPaused(bool paused) {
            if (paused) {
                StopTimeManager();
            } else {
                StartTimeManager();
            }
        }

        public void SelectCell(int row, int column) {
            SelectCell(row, column, null);
        }

        /// <summary>
        /// Focuses the clue's entry on its first empty cell, or on its first cell when the entry is
        /// full. The clue is passed on so its orientation wins and it is reported as selected
        /// explicitly.
        /// </summary>
        public void SelectClue(IGameClue clue) {
            var srcClue = clue as GameClue;
            var entry = srcClue.Entry;
            var emptyCells = entry.GetEmptyCells(0);
            GameWhiteSquareCell cell;
            if (emptyCells.Count > 0) {
                cell = emptyCells[0];
            } else {
                cell = entry.Cells[0];
            }
            SelectCell(cell.Row, cell.Column, srcClue);
        }

        /// <summary>
        /// Reselecting the already selected cell makes SelectCell invert the orientation.
        /// </summary>
        public void ToggleOrientation() {
            // NOTE: Toggling the orientation effectively choses the SECONDARY entry.
            if (currentSelectedCell != null) {
                SelectCell(currentSelectedCell.Row, currentSelectedCell.Column);
            }
        }

        /// <summary>
        /// With SkipFilledCells on and blanks left, jumps to the previous empty cell outside the
        /// current word; otherwise moves to the previous entry.
        /// </summary>
        public void NavigateToPreviousWord() {
            if (gameManager.SkipFilledCells && !IsPuzzleFilled()) {
                DoNavigateToPreviousEmptyCellCommand(mainEntry);
            } else {
                DoNavigateToPreviousEntryCommand();
            }
        }

        public void NavigateToNextWord() {
            if (gameManager.SkipFilledCells && !IsPuzzleFilled()) {
                DoNavigateToNextEmptyCellCommand(mainEntry);
            } else {
                DoNavigateToNextEntryCommand();
            }
        }

        public void NavigateToPreviousLetter() {
            DoNavigateToPreviousCellCommand();
        }

        public void NavigateToNextLetter() {
            DoNavigateToNextCellCommand();
        }

        /// <summary>
        /// Writes the letter, recounts the grid and then advances the cursor based on the new fill
        /// state.
        /// </summary>
        public virtual void SetLetter(char letter) {
            SetLetterForCurrentCell(letter);
            var puzzleFillState = HandleCellLetterUpdated();
            Advance(puzzleFillState);
        }

        /// <summary>
        /// On an empty or locked cell, first steps back one cell so that deleting behaves like
        /// backspace. The cell it lands on is cleared only if it allows editing.
        /// </summary>
        public virtual void Delete() {
            if (IsCurrentSelectedCellEmpty() || IsCurrentSelectedCellLocked()) {
                DoNavigateToPreviousCellCommand();
            }
            if (!IsCurrentSelectedCellLocked()) {
                SetCurrentCellEmpty();
                HandleCellLetterUpdated();
            }
        }

        /// <summary>
        /// Clears every cell whose value is Incorrect, then recounts once for the whole batch.
        /// </summary>
        public virtual void ClearErrors() {
            var cells = gamePuzzle.AllWhiteSquareCells;
            foreach (var c in cells) {
                if (c.ValueState == ValueState.Incorrect) {
                    c.Clear();
                }
            }
            HandleCellLetterUpdated();
        }

        /// <summary>
        /// Returns false when there is no selected cell or the cell is already correct; only a real
        /// change triggers the recount and the cursor advance.
        /// </summary>
        public virtual bool RevealCurrentLetter() {
            var didReveal = RevealCell(currentSelectedCell);
            if (didReveal) {
                var puzzleFillState = HandleCellLetterUpdated();
                Advance(puzzleFillState);
            }
            return didReveal;
        }

        public virtual bool RevealCurrentWord() {
            var didReveal = RevealEntry(mainEntry);
            if (didReveal) {
                var puzzleFillState = HandleCellLetterUpdated();
                Advance(puzzleFillState);
            }
            return didReveal;
        }

        /// <summary>
        /// Reveals across entries and then down entries. A crossing cell revealed in the first pass
        /// is skipped in the second only if its ValueState is then Correct. Scoring is switched off
        /// for the whole pass so entries completed by revealing earn nothing.
        /// </summary>
        public virtual bool RevealAll() {
            scoringEnabled = false;
            var didReveal = false;
            foreach (var entry in gamePuzzle.AcrossEntries) {
                if (RevealEntry(entry)) {
                    didReveal = true;
                }
            }
            foreach (var entry in gamePuzzle.DownEntries) {
                if (RevealEntry(entry)) {
                    didReveal = true;
                }
            }
            // The recount runs while scoring is still off, before the flag is restored.
            if (didReveal) {
                HandleCellLetterUpdated();
            }
            scoringEnabled = true;
            return didReveal;
        }

        /// <summary>
        /// The value is kept in the game manager; setting it pushes the flag into every white cell.
        /// </summary>
        public virtual bool ShowErrors {
            get { return gameManager.ShowErrors; }
            set {
                gameManager.ShowErrors = value;
                UpdateShowErrors();
            }
        }

        public void HandleGamePaused() {
            gameManager.NotifyGamePaused(currentGame, userGame);
        }

        public void HandleGameClosed() {
            gameManager.NotifyGameClosed(currentGame, userGame);
        }

        #endregion
        #region Properties

        public IGamePuzzle GamePuzzle {
            get { return gamePuzzle; }
        }

        public EntryOrientation MainOrientation {
            get { return currentOrientation; }
        }

        /// <summary>
        /// Builds a lookup from the main entry: the clue text and a pattern where cells whose
        /// letter is a space become '?'. For example, letters C, space, T give "C?T".
        /// </summary>
        public ILookUpParams CurrentLookUpParams {
            get {
                var entry = mainEntry;
                var clue = entry.Clue.Text;
                var patternChars = entry.Cells.Select(c => c.Letter).ToArray();
                var pattern = new String(patternChars);
                pattern = pattern.Replace(' ', '?');
                return new LookUpParams { Clue = clue, Pattern = pattern };
            }
        }

        public int EntriesCount {
            get { return gamePuzzle.AllEntries.Count; }
        }

        /// <summary>
        /// Like the other count setters, it raises its event only when the value actually changes.
        /// </summary>
        public int CompletedEntriesCount {
            get { return _completedEntriesCount; }
            set {
                if (value != _completedEntriesCount) {
                    _completedEntriesCount = value;
                    OnCompletedEntriesCountChanged(EventArgs.Empty);
                }
            }
        }

        public int BlankCellCount {
            get { return _blankCellCount; }
            set {
                if (value != _blankCellCount) {
                    _blankCellCount = value;
                    OnBlankCellCountChanged(EventArgs.Empty);
                }
            }
        }

        public int IncorrectCellCount {
            get { return _incorrectCellCount; }
            set {
                if (value != _incorrectCellCount) {
                    _incorrectCellCount = value;
                    OnIncorrectCellCountChanged(EventArgs.Empty);
                }
            }
        }

        public ICrosswordGameScore Score {
            get { return scoreManager.CurrentScore; }
        }

        public int TotalMilliseconds {
            get { return timeManager.TotalMilliseconds; }
        }

        /// <summary>
        /// No change check; every assignment is copied into the user game so the error count is
        /// saved with it.
        /// </summary>
        private int CellErrorsCount {
            get { return _cellErrorsCount; }
            set {
                _cellErrorsCount = value;
                userGame.CellErrorsCount = _cellErrorsCount;
            }
        }

        #endregion
        #region Event Firers

        /// <summary>
        /// Copying the delegate to a local first means a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        protected void OnMainOrientationChanged(EventArgs e) {
            var handler = MainOrientationChanged;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnCompletedEntriesCountChanged(EventArgs e) {
            var handler = CompletedEntriesCountChanged;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnBlankCellCountChanged(EventArgs e) {
            var handler = BlankCellCountChanged;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnIncorrectCellCountChanged(EventArgs e) {
            var handler = IncorrectCellCountChanged;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnClueSelected(ClueSelectedEventArgs e) {
            var handler = ClueSelected;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnCluesChanged(CluesChangedEventArgs e) {
            var handler = CluesChanged;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnEntryCompleted(EventArgs e) {
            var handler = EntryCompleted;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnGameStarted(EventArgs e) {
            var handler = GameStarted;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnGameFilledIncorrectly(PuzzleFilledIncorrectlyEventArgs e) {
            var handler = GameFilledIncorrectly;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnScoreChanged(EventArgs e) {
            var handler = ScoreChanged;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected void OnLetterSetDenied(EventArgs e) {
            var handler = LetterSetDenied;
            if (handler != null) {
                handler(this, e);
            }
        }

        #endregion
        #region Timer

        protected virtual void StartTimeManager() {
            timeManager.Start();
        }

        protected virtual void StopTimeManager() {
            timeManager.Stop();
        }
        
        #endregion
        #region Navigation Utils

        /// <summary>
        /// Without a clue or target orientation, selecting the currently selected cell inverts the
        /// orientation.
        /// </summary>
        private void SelectCell(int row, int column, GameClue srcClue) {
            SelectCell(row, column, srcClue, null);
        }

        /// <summary>
        /// Orientation is chosen in this order: an explicit target, then the source clue's
        /// orientation, then an inversion when the same cell is selected again. The reset has to
        /// run before currentSelectedCell changes, because mainEntry and the clues are derived from
        /// that cell.
        /// </summary>
        private void SelectCell(int row, int column, GameClue srcClue, EntryOrientation? targetOrientation) {
            var oldMainEntry = mainEntry;
            ResetCurrentCellsEntriesAndCluesState();
            var cell = gamePuzzle.Cells[row, column] as GameWhiteSquareCell;
            if (targetOrientation != null) {
                currentOrientation = (EntryOrientation)targetOrientation;
            } else if (srcClue != null) {
                currentOrientation = srcClue.Orientation;
            } else if (cell == currentSelectedCell) {
                InvertCurrentOrientation();
            }
            currentSelectedCell = cell;

            // The cell has no entry in the chosen orientation. For example, with Across chosen on
            // a cell that belongs only to a Down word, the orientation switches to Down.
            if (mainEntry == null) {
                InvertCurrentOrientation();
            }

            // Compared by reference against the entry that was main before the reset, so the
            // output port is told only when the word actually changes.
            if (mainEntry != oldMainEntry) {
                outputPort.HandleMainEntryChanged();
            }

            SetCurrentCellsEntriesAndCluesState();
            FireClueSelectedEvents(srcClue);

            // Saved on each selection so that Start can restore the cursor and orientation.
            userGame.CurrentSelectionPosition = new Position(row, column);
            userGame.CurrentOrientation = currentOrientation;
        }
        
        private void ResetCurrentCellsEntriesAndCluesState() {
            SetCurrentCellSelected(false);
            SetNavigationStateForEntry(mainEntry, NavigationState.Default);
            SetNavigationStateForEntry(secondaryEntry, NavigationState.Default);
            SetStateForClue(mainClue, GameClueState.Default);
            SetStateForClue(secondaryClue, GameClueState.Default);
        }

        /// <summary>
        /// Applies the secondary states before the main ones and marks the cell selected last,
        /// mirroring the reset.
        /// </summary>
        private void SetCurrentCellsEntriesAndCluesState() {
            SetStateForClue(secondaryClue, GameClueState.Selected);
            SetStateForClue(mainClue, GameClueState.Selected);
            SetNavigationStateForEntry(secondaryEntry, NavigationState.HighlightedSecondary);
            SetNavigationStateForEntry(mainEntry, NavigationState.HighlightedMain);
            SetCurrentCellSelected(true);
        }

        /// <summary>
        /// Both clues are reported, secondary first. Only the clue passed in by SelectClue is
        /// flagged as selected explicitly, then one CluesChanged follows with both.
        /// </summary>
        private void FireClueSelectedEvents(GameClue srcClue) {
            if (secondaryClue != null) {
                var selectedExplicitly = secondaryClue == srcClue;
                OnClueSelected(new ClueSelectedEventArgs(secondaryClue, selectedExplicitly));
            }

            if (mainClue != null) {
                var selectedExplicitly = mainClue == srcClue;
                OnClueSelected(new ClueSelectedEventArgs(mainClue, selectedExplicitly));
            }

            OnCluesChanged(new CluesChangedEventArgs(mainClue, secondaryClue));
        }

        private void SetCurrentCellSelected(bool selected) {
            if (currentSelectedCell != null) {
                currentSelectedCell.SetSelected(selected);
            }
        }

        private void SetLetterForCurrentCell(char letter) {
            if (currentSelectedCell != null) {
                currentSelectedCell.Letter = letter;
            }
        }

        private void SetCurrentCellEmpty() {
            // Calls SetEmpty only for a cell that has a value, so an empty cell is left untouched.
            if (currentSelectedCell != null && !currentSelectedCell.IsEmpty()) {
                currentSelectedCell.SetEmpty();
            }
        }

        private EntryOrientation GetInvertedOrientation() {
            return currentOrientation == EntryOrientation.Across ? EntryOrientation.Down : EntryOrientation.Across;
        }

        private EntryOrientation InvertCurrentOrientation() {
            currentOrientation = GetInvertedOrientation();
            return currentOrientation;
        }

        private void SetNavigationStateForEntry(GameEntry entry, NavigationState state) {
            if (entry != null) {
                entry.NavigationState = state;
            }
        }

        private void SetStateForClue(GameClue clue, GameClueState state) {
            if (clue != null) {
                clue.State = state;
            }
        }

        

        /// <summary>
        /// IndexOf returns -1 for a cell outside the entry, so both predicates are then false. For
        /// a 5-cell entry, index 4 finishes it and index 0 starts it.
        /// </summary>
        private bool CellFinishesEntry(GameWhiteSquareCell gameCell, GameEntry entry) {
            return IndexOfCellInEntry(gameCell, entry) == entry.Cells.Count - 1;
        }

        private bool CellStartsEntry(GameWhiteSquareCell gameCell, GameEntry entry) {
            return IndexOfCellInEntry(gameCell, entry) == 0;
        }

        private int IndexOfCellInEntry(GameWhiteSquareCell gameCell, GameEntry entry) {
            return entry.Cells.IndexOf(gameCell);
        }

        #endregion
        #region Count and State Updating

        private void UpdateCompletedEntriesCount() {
            CompletedEntriesCount = GetCompletedEntriesCount();
        }

        private void UpdateBlankCellCount(PuzzleFillState puzzleFillState) {
            BlankCellCount = puzzleFillState.BlankCellCount;
        }

        private void UpdateIncorrectCellCount(PuzzleFillState puzzleFillState) {
            IncorrectCellCount = puzzleFillState.IncorrectCellCount;
        }
        
        /// <summary>
        /// Counts entries whose EntryState is Correct; this is a full scan on each letter update.
        /// </summary>
        private int GetCompletedEntriesCount() {
            var completedCount = 0;
            foreach (var entry in gamePuzzle.AllEntries) {
                if (entry.EntryState == EntryState.Correct)
                {
                    completedCount++;
                }  
            }
            return completedCount;
        }
        private void UpdateShowErrors() {
            var cells = gamePuzzle.AllWhiteSquareCells; 
            foreach (var c in cells) {
                c.SetShowErrorsEnabled(ShowErrors);
            }
        }

        /// <summary>
        /// Completion requires a full grid with no incorrect cell.
        /// </summary>
        private bool CheckGameCompleted(PuzzleFillState puzzleFillState) {
            return puzzleFillState.IsFilled && puzzleFillState.IncorrectCellCount == 0;
        }

        /// <summary>
        /// Returns null unless the grid is full and at least one cell is wrong; callers raise
        /// GameFilledIncorrectly only for a non-null result.
        /// </summary>
        private PuzzleFilledIncorrectlyState GetPuzzleFilledIncorrectlyState(PuzzleFillState puzzleFillState) {
            if (puzzleFillState.IsFilled && puzzleFillState.IncorrectCellCount > 0) {
                return new PuzzleFilledIncorrectlyState(puzzleFillState.IncorrectCellCount);
            }
            return null;
        }

        /// <summary>
        /// One pass over the white cells counting Empty and Incorrect values; any other state adds
        /// to neither count.
        /// </summary>
        private PuzzleFillState GetPuzzleFillState() {
            var emptyCount = 0;
            var incorrectCount = 0;
            var cells = gamePuzzle.AllWhiteSquareCells;
            foreach (var c in cells) {
                switch (c.ValueState) {
                    case ValueState.Empty:
                        emptyCount++;
                        break;
                    case ValueState.Incorrect:
                        incorrectCount++;
                        break;
                }
            }
            return new PuzzleFillState(emptyCount, incorrectCount);
        }

        #endregion
        #region Predicates

        /// <summary>
        /// Reads the cached BlankCellCount, so it reflects the last recount rather than the live
        /// grid.
        /// </summary>
        private bool IsPuzzleFilled() {
            return BlankCellCount == 0;
        }

        private bool IsCurrentEntryCorrect() {
            return mainEntry.IsCorrect();
        }


        

        #endregion
        #region Game Control

        /// <summary>
        /// Notifies the manager, marks the game as running, starts the timer and raises
        /// GameStarted.
        /// </summary>
        private void HandleGameStarted() {
            gameManager.NotifyGameStarted(currentGame, userGame);
            gameStarted = true;
            StartTimeManager();
            OnGameStarted(EventArgs.Empty);
        }

        /// <summary>
        /// A coroutine. It finalizes the score with the elapsed minutes, error count, ShowErrors
        /// and scoring flag, then stops play and the timer and updates the completion data. It
        /// waits for the output port's completion handling before persisting that data.
        /// </summary>
        private IEnumerator HandleGameCompleted() {
            scoreManager.NotifyGameCompleted(timeManager.TotalMinutes, CellErrorsCount, ShowErrors, scoringEnabled);
            gameStarted = false;
            StopTimeManager();
            gameManager.UpdateGameCompletedData(currentGame, userGame);
            yield return outputPort.HandleGameCompleted();
            gameManager.PersistGameCompletedData(currentGame, userGame);
        }

        /// <summary>
        /// Returns the fresh fill state so callers can choose the next cursor move.
        /// </summary>
        private PuzzleFillState HandleCellLetterUpdated() {
            var puzzleFillState = GetPuzzleFillState();
            UpdateBlankCellCount(puzzleFillState);
            UpdateIncorrectCellCount(puzzleFillState);
            UpdateCompletedEntriesCount();
            cellLetterUpdateCount++;
            // Once the puzzle of a running game is complete the method returns early, so the
            // filled-incorrectly check and the periodic progress notification are skipped for that
            // update; completion is handled by its own coroutine, once per game.
            if (gameStarted && CheckGameCompleted(puzzleFillState)) {
                new Task(HandleGameCompleted(), true);
                return puzzleFillState;
            }
            var gameFilledIncorrectlyState = GetPuzzleFilledIncorrectlyState(puzzleFillState);
            if (gameFilledIncorrectlyState != null) {
                HandleGameFilledIncorrectly(gameFilledIncorrectlyState);
            }
            // The manager gets a progress notification on every 6th update, for example the 6th,
            // 12th and 18th.
            if (cellLetterUpdateCount > 0 && cellLetterUpdateCount % 6 == 0) {
                gameManager.NotifyGameProgressChanged(currentGame, userGame);
            }
            return puzzleFillState;
        }

        /// <summary>
        /// A full grid with no errors leaves the cursor where it is. A full grid with errors and
        /// ShowErrors off moves to the next cell in the current word. Otherwise SkipFilledCells
        /// jumps to the next empty cell, or the next empty or incorrect one when errors are shown.
        /// Without that option, a correct current word moves on to the next entry, and any other
        /// case moves to the next cell.
        /// </summary>
        private void Advance(PuzzleFillState fillState) {
            // If the puzzle is completed with incorrect letters and ShowErrors is true, 
            // navigate to the first incorrect cell.
            if (fillState.IsFilled) {
                if (fillState.IncorrectCellCount > 0) {
                    if (gameManager.GameOptions.ShowErrors) {
                        DoNavigateToNextEmptyOrIncorrectCellCommand();
                        return;
                    }
                    DoNavigateToNextCellInCurrentEntryCommand();
                }
                return;
            }
            if (gameManager.SkipFilledCells) {
                if (gameManager.GameOptions.ShowErrors) {
                    DoNavigateToNextEmptyOrIncorrectCellCommand();
                    return;
                }
                DoNavigateToNextEmptyCellCommand();
                return;
            }
            if (IsCurrentEntryCorrect()) {
                DoNavigateToNextEntryCommand();
                return;
            }
            DoNavigateToNextCellCommand();
        }

        #endregion
        #region Reveal Utils

        /// <summary>
        /// Null cells and cells whose ValueState is already Correct are skipped and reported as
        /// unchanged.
        /// </summary>
        private bool RevealCell(GameWhiteSquareCell cell) {
            var didReveal = false;
            if (cell != null && cell.ValueState != ValueState.Correct) {
                cell.Reveal();
                didReveal = true;
            }
            return didReveal; 
        }

        /// <summary>
        /// Reveals every cell and reports true if at least one of them changed.
        /// </summary>
        private bool RevealEntry(GameEntry entry) {
            var didReveal = false;
            var cells = entry.Cells;
            foreach (var cell in cells) {
                if (RevealCell(cell)) {
                    didReveal = true;
                }
            }
            return didReveal;
        }
        
        #endregion
        #region Cell Events
        
        /// <summary>
        /// Every letter entry that produces Incorrect adds one error, whether or not errors are
        /// shown.
        /// </summary>
        private void HandleCellLetterSet(object sender, CellLetterEventArgs e) {
            if (e.NewValueState == ValueState.Incorrect) {
                CellErrorsCount++;
            }
        }

        private void HandleCellLetterSetDenied(object sender, EventArgs e) {
            OnLetterSetDenied(e);
        }
        
        private void HandlePenaltyIntervalElapsed(object sender, EventArgs e) {
        }

        /// <summary>
        /// Always raises ScoreChanged, and forwards the change amount to the user score manager
        /// only when the game is scorable.
        /// </summary>
        private void HandleScoreChanged(object sender, GameplayScoreEventArgs e) {
            OnScoreChanged(EventArgs.Empty);
            if (currentGame.Scorable) {
                gameManager.UserScoreManager.NotifyScoreChange(e.ChangeAmout);
            }
        }

        #endregion
        

        /// <summary>
        /// Null when no cell is selected or the selected cell has no entry in the current
        /// orientation.
        /// </summary>
        private GameEntry mainEntry {
            get { return currentSelectedCell != null ? currentSelectedCell.ParentEntry(currentOrientation) : null; }
        }

        /// <summary>
        /// The entry through the selected cell in the other orientation; it is highlighted as
        /// secondary.
        /// </summary>
        private GameEntry secondaryEntry {
            get { return currentSelectedCell != null ? currentSelectedCell.ParentEntry(GetInvertedOrientation()) : null; }
        }

        private GameClue mainClue {
            get { return mainEntry != null ? mainEntry.Clue : null; }
        }

        private GameClue secondaryClue {
            get { return secondaryEntry != null ? secondaryEntry.Clue : null; }
        }

        private bool IsCurrentSelectedCellEmpty() {
            return currentSelectedCell.IsEmpty();
        }

        private bool IsCurrentSelectedCellLocked() {
            return !currentSelectedCell.AllowsEditing;
        }

        #region IDisposable
        
        /// <summary>
        /// Unsubscribes from the time manager, score manager, cells and entries, stops the timer,
        /// disposes the puzzle and drops the output port.
        /// </summary>
        public void Dispose() {
            UnregisterForTimeManagerEvents();
            StopTimeManager();
            UregisterForScoreManagerEvents();
            UnregisterForCellEvents();
            UnregisterForEntriesEvents();
            gamePuzzle.Dispose();
            outputPort = null;
        }

        #endregion

        /// <summary>
        /// Raises MainOrientationChanged only when the value really changes; inverting the
        /// orientation always changes it.
        /// </summary>
        private EntryOrientation currentOrientation {
            get { return _currentOrientation; }
            set {
                if (value != _currentOrientation) {
                    _currentOrientation = value;
                    OnMainOrientationChanged(EventArgs.Empty);
                }
            }
        }

        #region Register & Unregister

        /// <summary>
        /// Subscribes to each white cell so that error counting and denied-letter notices reach the
        /// controller.
        /// </summary>
        private void RegisterForCellEvents() {
            var cells = gamePuzzle.AllWhiteSquareCells;
            foreach (var c in cells) {
                c.LetterSet += HandleCellLetterSet;
                c.LetterSetDenied += HandleCellLetterSetDenied;
            }
        }

        private void UnregisterForCellEvents() {
            var cells = gamePuzzle.AllWhiteSquareCells;
            foreach (var c in cells) {
                c.LetterSet -= HandleCellLetterSet;
                c.LetterSetDenied -= HandleCellLetterSetDenied;
            }
        }

        private void RegisterForTimeManagerEvents() {
            timeManager.PenaltyIntervalElapsed += HandlePenaltyIntervalElapsed;
        }

        private void UnregisterForTimeManagerEvents() {
            timeManager.PenaltyIntervalElapsed -= HandlePenaltyIntervalElapsed;
        }

        private void RegisterForScoreManagerEvents() {
            scoreManager.ScoreChanged += HandleScoreChanged;
        }

        private void UregisterForScoreManagerEvents() {
            scoreManager.ScoreChanged -= HandleScoreChanged;
        }

        /// <summary>
        /// Subscribes to each entry's Completed event, which drives entry scoring.
        /// </summary>
        private void RegisterForEntriesEvents() {
            var entries = gamePuzzle.AllEntries;
            foreach (var entry in entries) {
                entry.Completed += HandleEntryCompleted;
            }
        }

        private void UnregisterForEntriesEvents() {
            var entries = gamePuzzle.AllEntries;
            foreach (var entry in entries) {
                entry.Completed -= HandleEntryCompleted;
            }
        }

        #endregion
        #region Entries Event

        /// <summary>
        /// EntryCompleted is always raised; score is credited with the fill count only while
        /// scoring is on.
        /// </summary>
        private void HandleEntryCompleted(object sender, GameEntryCompletedEventArgs e) {
            OnEntryCompleted(EventArgs.Empty);
            if (scoringEnabled) {
                scoreManager.NotifyCorrectEntrySet(e.FillCount);
            }
        }

        private void HandleGameFilledIncorrectly(PuzzleFilledIncorrectlyState gameFilledIncorrectlyState) {
            OnGameFilledIncorrectly(new PuzzleFilledIncorrectlyEventArgs(gameFilledIncorrectlyState));
        }
        #endregion

        /// <summary>
        /// Uses the given orientation directly, so selecting the current cell does not toggle it.
        /// </summary>
        public void Select (IGameCell cell, EntryOrientation orientation) {
            SelectCell(cell.Row, cell.Column, null, orientation);
        }

        #region Navigate Utils

        /// <summary>
        /// Each Do helper builds a command from the current puzzle, orientation and cell, with this
        /// controller as its output port.
        /// </summary>
        private void DoNavigateToNextEntryCommand() {
            var command = new NavigateToNextEntryCommand(gamePuzzle, currentOrientation, currentSelectedCell, this);
            command.Do();
        }

        private void DoNavigateToPreviousEntryCommand() {
            var command = new NavigateToPreviousEntryCommand(gamePuzzle, currentOrientation, currentSelectedCell, this);
            command.Do();
        }

        /// <summary>
        /// The optional entry is the one the search skips over; word navigation passes the main
        /// entry.
        /// </summary>
        private void DoNavigateToNextEmptyCellCommand(GameEntry entryToAvoid = null) {
            var command = new NavigateToNextEmptyCellCommand(gamePuzzle, currentOrientation, currentSelectedCell, this, entryToAvoid);
            command.Do();
        }

        private void DoNavigateToNextEmptyOrIncorrectCellCommand(GameEntry entryToAvoid = null) {
            var command = new NavigateToNextEmptyOrIncorrectCellCommand(gamePuzzle, currentOrientation, currentSelectedCell, this, entryToAvoid);
            command.Do();
        }

        private void DoNavigateToPreviousEmptyCellCommand(GameEntry entryToAvoid = null) {
            var command = new NavigateToPreviousEmptyCellCommand(gamePuzzle, currentOrientation, currentSelectedCell, this, entryToAvoid);
            command.Do();
        }

        private void DoNavigateToNextCellCommand() {
            var command = new NavigateToNextCellCommand(gamePuzzle, currentOrientation, currentSelectedCell, this);
            command.Do();
        }

        private void DoNavigateToNextCellInCurrentEntryCommand() {
            var command = new NavigateToNextCellInCurrentEntryCommand(gamePuzzle, currentOrientation, currentSelectedCell, this);
            command.Do();
        }

        private void DoNavigateToPreviousCellCommand() {
            var command = new NavigateToPreviousCellCommand(gamePuzzle, currentOrientation, currentSelectedCell, this);
            command.Do();
        }

        #endregion
        #region INavigateCommandOutputPort Implementation

        /// <summary>
        /// Enters through SelectCell(row, column), which passes no clue and no orientation, so
        /// landing on the already selected cell inverts the orientation.
        /// </summary>
        public void SelectCell(IGameCell cell) {
            SelectCell(cell.Row, cell.Column);
        }

        #endregion
    }
}

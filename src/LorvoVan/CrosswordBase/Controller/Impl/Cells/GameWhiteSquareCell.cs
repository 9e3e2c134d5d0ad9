/*
 * Game-side white square that joins the puzzle's model cell, the player's stored cell and the game
 * options. Letters are written to the user cell and compared with the model letter to derive the
 * value state. A write is refused when a parent entry is correct and LockCorrectWords is on. Four
 * state managers hold navigation, parent-entry, selection and value state. The entries push
 * updates in through the Handle methods, and UI code listens to the managers' Changed events and
 * to this cell's own events.
 */
using System;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;

namespace LorvoVan.CrosswordBase.Controller.Impl.Cells
{
	public class GameWhiteSquareCell : GameCell, IGameWhiteSquareCell, IDisposable
	{
		public GameWhiteSquareCell(
			IWhiteSquareCell modelCell,
			IUserWhiteSquareCell userCell,
			IGameOptions gameOptions) : base(modelCell)
		{
			ModelCell = modelCell;
			UserCell = userCell;
			this.gameOptions = gameOptions;

			// All managers start at defaults, and then only the value state is derived from the
			// stored letter, so a restored cell shows Correct or Incorrect from the start.
			_cellNavigationStateManager = new CellNavigationStateManager(NavigationState.Default, EntryOrientation.Across);
			_cellEntryStateManager = new CellEntryStateManager(EntryState.Default, EntryState.Default);
			_cellSelectionStateManager = new CellSelectionStateManager(false);
			_cellValueStateManager = new CellValueStateManager(ValueState.Empty, false, 0, 0);

			UpdateCellValueState();
		}

		//*** IGameWhiteSquareCell interface

		public ICellNavigationStateManager CellNavigationStateManager { get { return _cellNavigationStateManager; } }
		public ICellEntryStateManager CellEntryStateManager { get { return _cellEntryStateManager; } }
		public ICellSelectionStateManager CellSelectionStateManager { get { return _cellSelectionStateManager; } }
		public ICellValueStateManager CellValueStateManager { get { return _cellValueStateManager; } }

		public char Letter
		{
			get { return UserCell.Letter; }
			set
			{
				// A refused write leaves the stored letter untouched and raises only
				// LetterSetDenied.
				if(!AllowsEditing)
				{
					OnLetterSetDenied(EventArgs.Empty);
				}
				else
				{
					UserCell.Letter = value;

					// The value state is updated before LetterSet fires, so handlers receive the
					// state that matches the new letter.
					UpdateCellValueState();

					OnLetterSet(new CellLetterEventArgs(value, _cellValueStateManager.ValueState));
				}
			}
		}
		public int? Number { get { return ModelCell.Number; } }

		public bool Revealed
		{
			get { return UserCell.Revealed; }
			private set 
			{ 
				// Revealed is persisted in the user cell, and RevealedValueChanged fires only when
				// the value actually flips.
				if (value != UserCell.Revealed)
				{
					UserCell.Revealed = value;
					OnRevealedValueChanged(EventArgs.Empty);
				}
			}
		}

		public bool IsEmpty()
		{
			// A space marks an empty cell; SetEmpty writes it.
			return Letter == ' ';
		}

		//*** Events
		public event EventHandler RevealedValueChanged;
		public event EventHandler LetterSetDenied;
		public event EventHandler<CellLetterEventArgs> LetterSet;
		public event EventHandler Cleared;
		
		//*** Event triggers
		protected virtual void OnRevealedValueChanged(EventArgs e)
		{
			EventHandler handler = RevealedValueChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		
		protected virtual void OnLetterSetDenied(EventArgs e)
		{
			EventHandler handler = LetterSetDenied;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		
		protected virtual void OnLetterSet(CellLetterEventArgs e)
		{
			EventHandler<CellLetterEventArgs> handler = LetterSet;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected virtual void OnCleared(EventArgs e)
		{
			EventHandler handler = Cleared;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public void HandleEntryNavigationStateChanged(
			NavigationState state,
			EntryOrientation orientation)
		{
			_cellNavigationStateManager.Update(state, orientation);
		}

		public void HandleEntryStateChanged(
			EntryState entryState,
			EntryOrientation orientation)
		{
			_cellEntryStateManager.Update(entryState, orientation);
		}

		public void HandleEntryFillCountChanged(
			int fillCount,
			EntryOrientation orientation)
		{
			// Fill counts reach only the value-state manager, where they are stored for the
			// feedback computation.
			_cellValueStateManager.UpdateEntryFillCount(fillCount, orientation);
		}

		public void SetSelected(bool selected)
		{
			_cellSelectionStateManager.Update(selected);
		}

		public void SetShowErrorsEnabled(bool showErrorsEnabled)
		{
			_cellValueStateManager.UpdateShowErrorsEnabled(showErrorsEnabled);
		}

		/// <summary>
		/// Cleared fires even when the correct-word lock refused the letter write inside SetEmpty.
		/// </summary>
		public void Clear()
		{
			SetEmpty();
			OnCleared(EventArgs.Empty);
		}

		public void SetEmpty()
		{
			Letter = ' ';
		}

		public ValueState ValueState
		{
			get { return _cellValueStateManager.ValueState; }
		}

		public void Reveal()
		{
			// The letter goes through the Letter setter, so a locked cell keeps its letter, yet
			// Revealed is still set to true.
			Letter = ModelCell.Letter;
			Revealed = true;
		}

		public bool AllowsEditing
		{
			get
			{
				var parentEntryIsCorrect = _cellEntryStateManager.IsAnyParentEntryIsCorrect();
				var lockCorrectWords = gameOptions.LockCorrectWords;

				// Editing is blocked only when both conditions hold; for example, a correct across
				// entry with LockCorrectWords off still allows edits.
				return !(parentEntryIsCorrect && lockCorrectWords);
			}
		}
		private void UpdateCellValueState()
		{
			if (IsEmpty())
			{
				_cellValueStateManager.UpdateValueState(ValueState.Empty);
			}
			else 
			{
				// This is an exact char comparison, so case matters: a model 'A' with a user 'a'
				// counts as Incorrect.
				bool isCorrect = Letter == ModelCell.Letter;
				_cellValueStateManager.UpdateValueState(isCorrect ? ValueState.Correct : ValueState.Incorrect);
			}
		}

		public int? ParentAcrossEntryIndex { get { return ModelCell.ParentAcrossEntryIndex; } }
		public int? ParentDownEntryIndex { get { return ModelCell.ParentDownEntryIndex; } }

		public bool StartsAcrossEntry { get { return ModelCell.StartsAcrossEntry; } }
		public bool StartsDownEntry { get { return ModelCell.StartsDownEntry; } }

		public bool FinishesAcrossEntry { get { return ModelCell.FinishesAcrossEntry; } }
		public bool FinishesDownEntry { get { return ModelCell.FinishesDownEntry; } }

		public override string ToString()
		{
			return string.Format("[GameWhiteSquareCell: [{0}] ({1},{2})", 
				Letter, Row, Column);
		}

		/// <summary>
		/// Drops the references to the model cell, user cell and parent entries; afterwards,
		/// members that read ModelCell or UserCell throw NullReferenceException. The state managers
		/// and their subscribers are left in place.
		/// </summary>
		public void Dispose()
		{
			ModelCell = null;
			UserCell = null;
			ParentAcrossEntry = null;
			ParentDownEntry = null;
		}

		public IWhiteSquareCell ModelCell { get; private set; }
		private IUserWhiteSquareCell UserCell { get; set; }
		public GameAcrossEntry ParentAcrossEntry { get; set; }
		public GameDownEntry ParentDownEntry { get; set; }

		public GameEntry ParentEntry(EntryOrientation orientation)
		{
			// Any orientation other than Across returns the down entry, which is null if none was
			// assigned.
			if (orientation == EntryOrientation.Across)
			{
				return ParentAcrossEntry;
			}
			else
			{
				return ParentDownEntry;
			}
		}

		private CellNavigationStateManager _cellNavigationStateManager;
		private CellEntryStateManager _cellEntryStateManager;
		private CellSelectionStateManager _cellSelectionStateManager;
		private CellValueStateManager _cellValueStateManager;

		private readonly IGameOptions gameOptions;
	}
}

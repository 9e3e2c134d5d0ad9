/*
 * Tracks one numbered, oriented crossword entry as a list of white cells and keeps its state in
 * step with their letters. The constructor subscribes to each cell's LetterSet. Each letter set
 * runs the same path: the fill count goes up if every cell holds a letter, correctness is
 * recomputed and copied to the clue, a changed EntryState is pushed to every cell, and Completed
 * is raised if the entry is correct. The fill count lives in the user entry, so it is stored with
 * user data, and Dispose detaches from and disposes the cells.
 */
using System;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Clues;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;
using LorvoVan.CrosswordBase.Model.UserData.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.Controller.Impl.Entries
{
	public abstract class GameEntry : IDisposable
	{
		private GameClue _clue;
		private NavigationState _navigationState;
		private EntryState _entryState;
		private readonly IEntry modelEntry;
		private readonly IUserEntry userEntry;

		/// <summary>
		/// Cells must be assigned before registering and before FillCount is set, since both
		/// iterate it. Writing back the stored FillCount sends a saved count above zero to the
		/// cells. UpdateEntry then derives the starting state, and cells hear of it only if it
		/// differs from the field's default.
		/// </summary>
		public GameEntry(IEntry modelEntry, IUserEntry userEntry, IList<GameWhiteSquareCell> cells)
		{
			this.modelEntry = modelEntry;
			this.userEntry = userEntry;

			Cells = cells;
			RegisterForCellEvents();

			FillCount = userEntry.FillCount;

			UpdateEntry();
		}

		public event EventHandler<GameEntryCompletedEventArgs> Completed;

		protected virtual void OnCompleted(GameEntryCompletedEventArgs e)
		{
			EventHandler<GameEntryCompletedEventArgs> handler = Completed;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public IList<GameWhiteSquareCell> Cells { get; private set; }

		public int Number
		{
			get { return modelEntry.Number; }
		}

		public EntryOrientation Orientation
		{
			get { return modelEntry.Orientation; }
		}

		public GameClue Clue
		{
			get { return _clue; }
			set
			{
				// Re-evaluating here copies the current correctness onto a newly attached clue.
				_clue = value;
				UpdateEntry();
			}
		}

		/// <summary>
		/// Scans from startIndex to the end, so a startIndex at or past Count yields an empty list.
		/// </summary>
		public IList<GameWhiteSquareCell> GetEmptyCells(int startIndex)
		{
			List<GameWhiteSquareCell> emptyCells = new List<GameWhiteSquareCell>();

			for (int i = startIndex; i < Cells.Count; i++)
			{
				var cell = Cells[i];

				if (cell.IsEmpty())
				{
					emptyCells.Add(cell);
				}
			}

			return emptyCells;
		}

		public IList<GameWhiteSquareCell> GetEmptyOrIncorrectCells(int startIndex)
		{
			List<GameWhiteSquareCell> emptyOrIncorrectCells = new List<GameWhiteSquareCell>();

			for (int i = startIndex; i < Cells.Count; i++)
			{
				var cell = Cells[i];

				if (cell.IsEmpty() || cell.ValueState == ValueState.Incorrect)
				{
					emptyOrIncorrectCells.Add(cell);
				}
			}

			return emptyOrIncorrectCells;
		}

		public NavigationState NavigationState
		{
			get { return _navigationState; }
			set
			{
				// Unlike EntryState, every cell is notified even when the value is unchanged.
				_navigationState = value;

				foreach (GameWhiteSquareCell cell in Cells)
				{
					cell.HandleEntryNavigationStateChanged(_navigationState, Orientation);
				}
			}
		}

		/// <summary>
		/// An entry with no cells counts as correct.
		/// </summary>
		public bool IsCorrect()
		{
			foreach (var cell in Cells)
			{
				if (cell.ValueState != ValueState.Correct)
				{
					return false;
				}
			}

			return true;
		}

		private bool IsFilled()
		{
			foreach (var cell in Cells)
			{
				if (cell.IsEmpty())
				{
					return false;
				}
			}

			return true;
		}

		private void RegisterForCellEvents()
		{
			foreach (GameWhiteSquareCell cell in Cells)
			{
				cell.LetterSet += HandleCellLetterSet;
			}
		}

		private void HandleCellLetterSet(object sender, CellLetterEventArgs e)
		{
			// The fill count is raised first so that Completed carries a count that includes this
			// letter. Completed fires after every letter set that leaves the entry correct, not
			// only the first.
			UpdateFillCount();
			UpdateEntry();

			if (EntryState == EntryState.Correct)
			{
				OnCompleted(new GameEntryCompletedEventArgs(FillCount));
			}
		}

		/// <summary>
		/// Counts letter sets made while the entry is full, not distinct fills: from zero, filling
		/// the last empty cell gives 1, and overwriting any letter afterwards gives 2.
		/// </summary>
		private void UpdateFillCount()
		{
			if (IsFilled())
			{
				FillCount++;
			}
		}

		private void UpdateEntry()
		{
			bool isCorrect = IsCorrect();
			// Clue is still null when the constructor calls this, before a clue is attached.
			if (Clue != null)
			{
				Clue.IsCorrect = isCorrect;
			}

			if (isCorrect)
			{
				EntryState = EntryState.Correct;
			}
			else
			{
				EntryState = EntryState.Default;
			}
		}

		public EntryState EntryState
		{
			get { return _entryState; }
			private set
			{
				if (value != _entryState)
				{
					_entryState = value;
					foreach (GameWhiteSquareCell cell in Cells)
					{
						cell.HandleEntryStateChanged(_entryState, Orientation);
					}
				}
			}
		}

		public override string ToString()
		{
			return string.Format("[GameEntry: Cells={0}, Number={1}, Orientation={2}, Clue={3}, NavigationState={4}]", Cells, Number, Orientation, Clue, NavigationState);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as GameEntry);
		}

		public bool Equals(GameEntry entry)
		{
			if (ReferenceEquals(entry, null))
			{
				return false;
			}

			return Equals(Number, entry.Number) &&
				   Equals(Orientation, entry.Orientation);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public void Dispose()
		{
			// Unsubscribes before disposing each cell. Afterwards Cells is null, so members that
			// iterate it throw, and this must be the last call.
			foreach (GameWhiteSquareCell cell in Cells)
			{
				cell.LetterSet -= HandleCellLetterSet;
				cell.Dispose();
			}

			Cells = null;
		}

		public int FillCount
		{
			get { return userEntry.FillCount; }
			private set
			{
				userEntry.FillCount = value;

				// Zero is stored but not sent to the cells.
				if (value > 0)
				{
					foreach (GameWhiteSquareCell cell in Cells)
					{
						cell.HandleEntryFillCountChanged(value, Orientation);
					}
				}
				
			}
		}
	}

	/// <summary>
	/// Carries the fill count at the moment of completion for Completed handlers.
	/// </summary>
	public class GameEntryCompletedEventArgs : EventArgs
	{
		public readonly int FillCount;

		public GameEntryCompletedEventArgs(int fillCount)
		{
			FillCount = fillCount;
		}
	}
}

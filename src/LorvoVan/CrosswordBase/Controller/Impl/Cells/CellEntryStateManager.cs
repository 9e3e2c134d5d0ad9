/*
 * Tracks the states of the across and down entries a cell belongs to, and raises Changed only when
 * one of them actually changes, naming which orientation moved. GameWhiteSquareCell forwards entry
 * updates here and calls IsAnyParentEntryIsCorrect to decide whether editing is locked.
 */
using System;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Impl.Cells
{
	public class CellEntryStateManager : ICellEntryStateManager
	{
		public CellEntryStateManager(EntryState parentAcrossEntryState, EntryState parentDownEntryState)
		{
			ParentAcrossEntryState = parentAcrossEntryState;
			ParentDownEntryState = parentDownEntryState;
		}

		//** ICellEntryStateManager interface
		public event EventHandler<CellEntryStateEventArgs> Changed;

		public EntryState ParentAcrossEntryState { get; private set; }
		public EntryState ParentDownEntryState { get; private set; }

		public void Update(EntryState entryState, EntryOrientation orientation)
		{
			// Any orientation other than Across is treated as down.
			if (orientation == EntryOrientation.Across)
			{
				if (entryState != ParentAcrossEntryState)
				{
					ParentAcrossEntryState = entryState;
					OnChanged(new CellEntryStateEventArgs(entryState, orientation));
				}
			}
			else
			{
				if (entryState != ParentDownEntryState)
				{
					ParentDownEntryState = entryState;
					OnChanged(new CellEntryStateEventArgs(entryState, orientation));
				}
			}
		}

		public bool IsAnyParentEntryIsCorrect()
		{
			// True if either parent entry is Correct; for a cell in only one entry, the other
			// orientation keeps whatever state it was built with.
			return ParentAcrossEntryState == EntryState.Correct 
					|| ParentDownEntryState == EntryState.Correct;
		}
		
		protected virtual void OnChanged(CellEntryStateEventArgs e)
		{
			EventHandler<CellEntryStateEventArgs> handler = Changed;
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}
}

/*
 * Event data carrying the new state of a cell's parent entry and whether that entry runs across or
 * down.
 */
using System;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.API.Cells
{
	public class CellEntryStateEventArgs : EventArgs
	{
		public readonly EntryState State;
		public readonly EntryOrientation Orientation;

		public CellEntryStateEventArgs(EntryState state, EntryOrientation orientation)
		{
			State = state;
			Orientation = orientation;
		}
	}
}

/*
 * Event data carrying a cell's new selected flag after it changes.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.API.Cells
{
	public class CellSelectionStateEventArgs : EventArgs
	{
		public readonly bool IsSelected;

		public CellSelectionStateEventArgs(bool isSelected)
		{
			IsSelected = isSelected;
		}
	}
}

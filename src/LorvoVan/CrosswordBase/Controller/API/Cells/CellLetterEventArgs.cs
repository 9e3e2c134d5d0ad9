/*
 * Event data for a stored letter: the letter and the cell's resulting value state.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.API.Cells
{
	public class CellLetterEventArgs : EventArgs
	{
		public readonly char Letter;
		public readonly ValueState NewValueState;

		public CellLetterEventArgs(char letter, ValueState newValueState)
		{
			Letter = letter;
			NewValueState = newValueState;
		}
	}
}

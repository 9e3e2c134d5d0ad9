/*
 * Event data with a cell's current value state and whether incorrect values are to be visibly
 * flagged, sent when either changes.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.API.Cells
{
	public class CellValueStateEventArgs : EventArgs
	{
		public readonly ValueState ValueState;
		public readonly bool IncorrectValueStateFeedbackEnabled;

		public CellValueStateEventArgs(ValueState valueState, bool incorrectValueStateFeedbackEnabled)
		{
			ValueState = valueState;
			IncorrectValueStateFeedbackEnabled = incorrectValueStateFeedbackEnabled;
		}
	}
}

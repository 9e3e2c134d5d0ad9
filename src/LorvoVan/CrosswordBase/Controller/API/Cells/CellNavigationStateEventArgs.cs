/*
 * Event data pairing a cell's navigation state before and after an update, so handlers can react
 * to the transition.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.API.Cells
{
	public class CellNavigationStateEventArgs : EventArgs
	{
		public readonly NavigationState Previous;
		public readonly NavigationState Current;

		public CellNavigationStateEventArgs(NavigationState previous, NavigationState current)
		{
			Previous = previous;
			Current = current;
		}
	}
}

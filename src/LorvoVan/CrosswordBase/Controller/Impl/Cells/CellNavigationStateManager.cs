/*
 * Holds a cell's navigation state and orientation, and raises Changed on every Update, even when
 * nothing differs, with the previous and new states.
 */
using System;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Impl.Cells
{

	public class CellNavigationStateManager : ICellNavigationStateManager
	{
		public CellNavigationStateManager(NavigationState state, EntryOrientation orientation)
		{
			State = state;
			Orientation = orientation;
		}

		//** ICellNavigationStateManager interface
		public event EventHandler<CellNavigationStateEventArgs> Changed;

		public NavigationState State { get; private set; }
		public EntryOrientation Orientation { get; private set; }

		public void Update(NavigationState state, EntryOrientation orientation)
		{
			// The old state is captured before being overwritten so the event can report the
			// transition; orientation is stored but not carried in the event.
			var previousState = State;
			State = state;
			Orientation = orientation;
			OnChanged(new CellNavigationStateEventArgs(previousState, State));
		}
		
		protected virtual void OnChanged(CellNavigationStateEventArgs e)
		{
			EventHandler<CellNavigationStateEventArgs> handler = Changed;
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}
}

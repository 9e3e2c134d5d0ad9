/*
 * Steps the cursor one cell forward within its current entry only; at the entry's last cell it
 * reselects that same cell instead of leaving the entry.
 */
using LorvoVan.CrosswordBase.Controller.Impl;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Commands.Navigate.Impl
{
	public class NavigateToNextCellInCurrentEntryCommand : NavigateCommandBase
	{
		public NavigateToNextCellInCurrentEntryCommand ( GamePuzzle gamePuzzle, EntryOrientation currentOrientation, GameWhiteSquareCell currentSelectedCell, INavigateCommandOutputPort outputPort ) : base( gamePuzzle, currentOrientation, currentSelectedCell, outputPort ) {}

		protected override NavigateCommandSetup Setup {
			get {
				return new NavigateCommandSetup {
					Direction = NavigationDirection.Forward,
				};
			}
		}

		public override void Do () {
			EntryOrientation srcOrientation = CurrentOrientation;
			GameWhiteSquareCell srcCell = CurrentSelectedCell;

			OrientedNavigation destination = GetNextCellInCurrentEntry( srcOrientation, srcCell );
			if ( destination != null ) {
				Select( destination.Cell, destination.Orientation );
			} else {
				// Select with no orientation keeps CurrentOrientation, so the selection is
				// reapplied unchanged.
				Select( srcCell );
			}
		}
	}
}

/*
 * Moves the cursor one cell forward: to the next cell of the current entry if there is one,
 * otherwise to a cell found by GetDestination's forward passes with no cells skipped.
 */
using LorvoVan.CrosswordBase.Controller.Impl;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Commands.Navigate.Impl
{
	public class NavigateToNextCellCommand : NavigateCommandBase
	{
		public NavigateToNextCellCommand ( GamePuzzle gamePuzzle, EntryOrientation currentOrientation, GameWhiteSquareCell currentSelectedCell, INavigateCommandOutputPort outputPort ) : base( gamePuzzle, currentOrientation, currentSelectedCell, outputPort ) {}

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
			if ( destination == null ) {
				// At the entry's last cell the same-entry pass finds nothing, so this lands on
				// cell 0 of the following entry, or of the first entry of the other orientation
				// after the last one.
				destination = GetDestination( srcOrientation, srcCell );
			}
			Select( destination.Cell, destination.Orientation );
		}
	}
}

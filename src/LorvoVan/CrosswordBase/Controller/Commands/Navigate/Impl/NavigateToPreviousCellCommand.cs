/*
 * Moves the cursor one cell back: to the previous cell of the current entry, or, at index 0, to
 * the last cell of the nearest entry found by the backward passes.
 */
using LorvoVan.CrosswordBase.Controller.Impl;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Commands.Navigate.Impl
{
	public class NavigateToPreviousCellCommand : NavigateCommandBase
	{
		public NavigateToPreviousCellCommand ( GamePuzzle gamePuzzle, EntryOrientation currentOrientation, GameWhiteSquareCell currentSelectedCell, INavigateCommandOutputPort outputPort ) : base( gamePuzzle, currentOrientation, currentSelectedCell, outputPort ) {}

		protected override NavigateCommandSetup Setup {
			get {
				GameEntry parentEntry = ParentEntry( CurrentSelectedCell, CurrentOrientation );
				return new NavigateCommandSetup {
					Direction = NavigationDirection.Backwards,
					JumpToLastCell = true,
					EntryToAvoid = parentEntry,
				};
			}
		}

		public override void Do () {
			EntryOrientation srcOrientation = CurrentOrientation;
			GameWhiteSquareCell srcCell = CurrentSelectedCell;

			// Setup avoids the current entry and sets JumpToLastCell. So from index 0, if the
			// nearest earlier entry has 4 cells, its cell 3 is selected.
			OrientedNavigation destination = GetPreviousCellInCurrentEntry( srcOrientation, srcCell );
			if ( destination == null ) {
				destination = GetDestination( srcOrientation, srcCell );
			}
			Select( destination.Cell, destination.Orientation );
		}
	}
}

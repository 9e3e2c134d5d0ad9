/*
 * Jumps to the first cell of the preceding entry: the current entry is avoided, entries are
 * scanned from the nearest earlier one, and without JumpToLastCell the cell at index 0 is picked.
 */
using LorvoVan.CrosswordBase.Controller.Impl;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Commands.Navigate.Impl
{
	public class NavigateToPreviousEntryCommand : NavigateCommandBase
	{
		public NavigateToPreviousEntryCommand ( GamePuzzle gamePuzzle, EntryOrientation currentOrientation, GameWhiteSquareCell currentSelectedCell, INavigateCommandOutputPort outputPort ) : base( gamePuzzle, currentOrientation, currentSelectedCell, outputPort ) {}

		protected override NavigateCommandSetup Setup {
			get {
				// From the first entry of an orientation, the backward passes continue with the
				// other orientation's last entry.
				GameEntry parentEntry = ParentEntry( CurrentSelectedCell, CurrentOrientation );
				return new NavigateCommandSetup {
					Direction = NavigationDirection.Backwards,
					EntryToAvoid = parentEntry,
				};
			}
		}

		public override void Do () {
			EntryOrientation srcOrientation = CurrentOrientation;
			GameWhiteSquareCell srcCell = CurrentSelectedCell;

			OrientedNavigation destination = GetDestination( srcOrientation, srcCell );
			Select( destination.Cell, destination.Orientation );
		}
	}
}

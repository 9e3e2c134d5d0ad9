/*
 * Jumps to the first cell of the next entry. Setup marks the cursor's own entry as avoided, so the
 * same-entry pass is skipped. With no skip flags and JumpToLastCell false, the chosen cell is
 * index 0. After the last entry of one orientation, the search continues with the first entry of
 * the other.
 */
using LorvoVan.CrosswordBase.Controller.Impl;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Commands.Navigate.Impl
{
	public class NavigateToNextEntryCommand : NavigateCommandBase
	{
		public NavigateToNextEntryCommand ( GamePuzzle gamePuzzle, EntryOrientation currentOrientation, GameWhiteSquareCell currentSelectedCell, INavigateCommandOutputPort outputPort ) : base( gamePuzzle, currentOrientation, currentSelectedCell, outputPort ) {}

		protected override NavigateCommandSetup Setup {
			get {
				GameEntry parentEntry = ParentEntry( CurrentSelectedCell, CurrentOrientation );
				return new NavigateCommandSetup {
					Direction = NavigationDirection.Forward,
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

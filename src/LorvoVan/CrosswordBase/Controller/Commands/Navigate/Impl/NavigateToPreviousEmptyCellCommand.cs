/*
 * Jumps backwards to an empty cell via GetDestination with filled cells skipped; an optional
 * entryToAvoid is excluded from every pass.
 */
using LorvoVan.CrosswordBase.Controller.Impl;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Commands.Navigate.Impl
{
	public class NavigateToPreviousEmptyCellCommand : NavigateCommandBase
	{
		private readonly GameEntry entryToAvoid;

		public NavigateToPreviousEmptyCellCommand ( GamePuzzle gamePuzzle, EntryOrientation currentOrientation, GameWhiteSquareCell currentSelectedCell, INavigateCommandOutputPort outputPort, GameEntry entryToAvoid = null ) : base( gamePuzzle, currentOrientation, currentSelectedCell, outputPort ) {
			this.entryToAvoid = entryToAvoid;
		}

		protected override NavigateCommandSetup Setup {
			get {
				// JumpToLastCell stays false, so within an entry the earliest empty candidate is
				// taken: with the cursor at index 4 and empty cells at 1 and 3 before it, cell 1
				// is chosen.
				return new NavigateCommandSetup {
					Direction = NavigationDirection.Backwards,
					SkipAllFilledCells = true,
					EntryToAvoid = entryToAvoid,
				};
			}
		}

		public override void Do () {
			EntryOrientation srcOrientation = CurrentOrientation;
			GameWhiteSquareCell srcCell = CurrentSelectedCell;

			// Without an entryToAvoid, the first pass looks at the cells before the cursor in the
			// current entry.
			OrientedNavigation destination = GetDestination( srcOrientation, srcCell );
			Select( destination.Cell, destination.Orientation );
		}
	}
}

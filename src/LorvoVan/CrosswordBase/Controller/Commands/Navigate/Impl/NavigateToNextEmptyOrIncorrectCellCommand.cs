/*
 * Jumps forward to the next cell that is empty or filled wrongly, using GetDestination with only
 * correctly filled cells skipped. An optional entryToAvoid is excluded from all passes; with none
 * given, the remaining cells of the current entry are tried first.
 */
using LorvoVan.CrosswordBase.Controller.Impl;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Commands.Navigate.Impl
{
	public class NavigateToNextEmptyOrIncorrectCellCommand : NavigateCommandBase
	{
		private readonly GameEntry entryToAvoid;

		public NavigateToNextEmptyOrIncorrectCellCommand ( GamePuzzle gamePuzzle, EntryOrientation currentOrientation, GameWhiteSquareCell currentSelectedCell, INavigateCommandOutputPort outputPort, GameEntry entryToAvoid = null ) : base( gamePuzzle, currentOrientation, currentSelectedCell, outputPort ) {
			this.entryToAvoid = entryToAvoid;
		}

		protected override NavigateCommandSetup Setup {
			get {
				return new NavigateCommandSetup {
					Direction = NavigationDirection.Forward,
					SkipCorrectlyFilledCells = true,
					EntryToAvoid = entryToAvoid,
				};
			}
		}

		public override void Do () {
			EntryOrientation srcOrientation = CurrentOrientation;
			GameWhiteSquareCell srcCell = CurrentSelectedCell;

			OrientedNavigation destination = GetDestination( srcOrientation, srcCell );
			// If every cell is correctly filled, the fallback returns the current cell, possibly
			// in the other orientation.
			Select( destination.Cell, destination.Orientation );
		}
	}
}

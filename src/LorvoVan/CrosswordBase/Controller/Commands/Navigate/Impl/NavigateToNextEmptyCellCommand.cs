/*
 * Jumps forward to the next empty cell, using GetDestination with all filled cells skipped. An
 * optional entryToAvoid is left out of every pass; without one, the search starts with the empty
 * cells after the cursor in its own entry.
 */
using LorvoVan.CrosswordBase.Controller.Impl;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Commands.Navigate.Impl
{
	public class NavigateToNextEmptyCellCommand : NavigateCommandBase
	{
		private readonly GameEntry entryToAvoid;

		public NavigateToNextEmptyCellCommand ( GamePuzzle gamePuzzle, EntryOrientation currentOrientation, GameWhiteSquareCell currentSelectedCell, INavigateCommandOutputPort outputPort, GameEntry entryToAvoid = null ) : base( gamePuzzle, currentOrientation, currentSelectedCell, outputPort ) {
			this.entryToAvoid = entryToAvoid;
		}

		protected override NavigateCommandSetup Setup {
			get {
				return new NavigateCommandSetup {
					Direction = NavigationDirection.Forward,
					SkipAllFilledCells = true,
					EntryToAvoid = entryToAvoid,
				};
			}
		}

		public override void Do () {
			EntryOrientation srcOrientation = CurrentOrientation;
			GameWhiteSquareCell srcCell = CurrentSelectedCell;

			OrientedNavigation destination = GetDestination( srcOrientation, srcCell );
			// The result is never null: when no empty cell exists anywhere, the fallback keeps the
			// current cell.
			Select( destination.Cell, destination.Orientation );
		}
	}
}

/*
 * Base for game-side grid cells; it wraps a model cell and reads its row and column from that cell
 * on each access.
 */
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;

namespace LorvoVan.CrosswordBase.Controller.Impl.Cells
{
	public abstract class GameCell : IGameCell
	{
		private readonly IGridCell modelCell;

		public GameCell(IGridCell modelCell)
		{
			this.modelCell = modelCell;
		}

		public int Row { get { return modelCell.Row; } }
		public int Column { get { return modelCell.Column; } }
	}
}

/*
 * Game-side shaded square; it adds nothing to GameCell beyond accepting only shaded model cells.
 */
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;

namespace LorvoVan.CrosswordBase.Controller.Impl.Cells
{
	public class GameShadedSquareCell : GameCell, IGameShadedSquareCell
	{
		public GameShadedSquareCell(IShadedSquareCell modelCell) : base(modelCell)
		{
		}
	}
}

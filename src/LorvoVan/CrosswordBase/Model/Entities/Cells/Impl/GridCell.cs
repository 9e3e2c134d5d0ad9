/*
 * Base for grid squares, holding a row and column fixed at construction; subclasses add their own
 * content and ToString prefix.
 */
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;

namespace LorvoVan.CrosswordBase.Model.Entities.Cells.Impl
{
    public abstract class GridCell : IGridCell
    {
        public GridCell(int row, int column)
        {
            Row = row;
            Column = column;
        }

        #region IGridCell implementation

        public int Row { get; private set; }

        public int Column { get; private set; }

        #endregion

        public override string ToString()
        {
            return string.Format("[GridCell: Row={0}, Column={1}]", Row, Column);
        }
    }
}

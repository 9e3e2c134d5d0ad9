/*
 * A grid square with no letter; beyond GridCell it only adds its own ToString prefix.
 */
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;

namespace LorvoVan.CrosswordBase.Model.Entities.Cells.Impl
{
    public class ShadedSquareCell : GridCell, IShadedSquareCell
    {
        public ShadedSquareCell(int row, int column) : base(row, column)
        {
        }

        public override string ToString()
        {
            return string.Format("[ShadedSquareCell]{0}", base.ToString());
        }
    }
}

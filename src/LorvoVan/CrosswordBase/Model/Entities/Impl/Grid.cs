/*
 * A fixed-size two-dimensional cell array indexed by row then column, with ToString printing it as
 * a character matrix.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;
using LorvoVan.CrosswordBase.Model.Parser.Impl;

namespace LorvoVan.CrosswordBase.Model.Entities.Impl
{
    public class Grid : IGrid
    {
        public const char LetterShadedSquare = '.';
        public const char LetterEmpty = ' ';

        public Grid(int numRows, int numCols)
        {
            // Every slot starts null until cells are assigned, and the dimensions never change
            // because only the constructor sets Cells.
            Cells = new IGridCell[numRows, numCols];
        }

        #region IGrid implementation

        public IGridCell[,] Cells { get; private set; }

        #endregion

        public override string ToString()
        {
            var numRows = Cells.GetLength(0);
            var numCols = Cells.GetLength(1);

            char[,] chars = new char[numRows, numCols];
            for (int i = 0; i < numRows; i++)
            {
                for (int j = 0; j < numCols; j++)
                {
                    // Only white cells show their letter; shaded cells and unassigned null slots
                    // both print as '@'.
                    if (Cells[i,j] is IWhiteSquareCell)
                    {
                        var cell = Cells[i,j] as IWhiteSquareCell;

                        chars[i,j] = cell.Letter;
                    }
                    else
                    {
                        chars[i,j] = '@';
                    }
                }
            }

            return string.Format("[Grid: cells=\n{0}\n]", ArrayHelper.ToString(chars));
        }
    }
}

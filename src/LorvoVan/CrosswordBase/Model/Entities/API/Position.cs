namespace LorvoVan.CrosswordBase.Model.Entities.API
{
    /// <summary>
    /// A square of the grid by row and column, equal to any other position of the same square.
    /// </summary>
    public class Position
    {
        public Position(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as Position;
            return other != null && other.Row == Row && other.Column == Column;
        }

        public override int GetHashCode()
        {
            return Row * 397 ^ Column;
        }

        public override string ToString()
        {
            return string.Format("[Position: Row={0}, Column={1}]", Row, Column);
        }
    }
}

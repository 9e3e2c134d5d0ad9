/*
 * A down entry, matching the across one except for its Key offset and orientation.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;

namespace LorvoVan.CrosswordBase.Model.Entities.Entries.Impl
{
    public class DownEntry : Entry, IDownEntry
    {
        public DownEntry(int row, int column) : base(row, column)
        {
            // Example: row 4, column 7 gives 2004007, so with row and column below 1000 no down
            // key equals an across key.
            Key = 2000000 + 1000 * StartRow + StartColumn;
        }

        #region implemented abstract members of Entry

        public override int Key { get; protected set; }

        public override EntryOrientation Orientation
        {
            get
            {
                return EntryOrientation.Down;
            }
        }

        #endregion

        public override string ToString()
        {
            return string.Format("[DownEntry]{0}", base.ToString());
        }
    }
}

/*
 * An across entry whose Key packs its start row and column into one integer.
 */
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;

namespace LorvoVan.CrosswordBase.Model.Entities.Entries.Impl
{
    public class AcrossEntry : Entry, IAcrossEntry
    {
        public AcrossEntry(int row, int column) : base(row, column)
        {
            // Example: row 4, column 7 gives 1004007; keys stay distinct from each other and from
            // down keys while row and column are below 1000.
            Key = 1000000 + 1000 * StartRow + StartColumn;
        }

        #region implemented abstract members of Entry

        public override int Key { get; protected set; }

        public override EntryOrientation Orientation
        {
            get
            {
                return EntryOrientation.Across;
            }
        }

        #endregion

        public override string ToString()
        {
            return string.Format("[AcrossEntry]{0}", base.ToString());
        }
    }   
}

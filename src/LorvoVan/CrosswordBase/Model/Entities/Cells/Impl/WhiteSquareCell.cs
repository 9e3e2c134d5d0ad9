/*
 * A letter square that can belong to one across entry and one down entry at the same time. Its
 * index within each entry, and whether it starts or finishes it, are computed on every read from
 * the parent's start position and answer length, so they follow any reassignment of the parents.
 * The number shown in the square comes from the entry it starts.
 */
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;

namespace LorvoVan.CrosswordBase.Model.Entities.Cells.Impl
{
    public class WhiteSquareCell : GridCell, IWhiteSquareCell
    {
        public WhiteSquareCell(char letter, int row, int column) : base(row, column)
        {
            Letter = letter;
        }

        #region IWhiteSquareCell implementation

        public char Letter { get; private set; }

        /// <summary>
        /// Assigned after construction; null means the cell belongs to no across entry, which makes
        /// every across-related property null or false.
        /// </summary>
        public IAcrossEntry ParentAcrossEntry { get; set; }

        public IDownEntry ParentDownEntry { get; set; }

        public int? Number
        {
            get
            {
                int? ret = null;

                // When the cell starts both entries the across number is returned; a cell starting
                // neither gives null.
                if (StartsAcrossEntry)
                {
                    ret = ParentAcrossEntry.Number;
                }
                else if (StartsDownEntry)
                {
                    ret = ParentDownEntry.Number;
                }

                return ret;
            }
        }

        public int? ParentAcrossEntryIndex 
        { 
            get 
            {
                if (ParentAcrossEntry == null)
                {
                    return null;
                }
                // Example: an entry starting at column 3 and a cell at column 5 gives index 2.
                return Column - ParentAcrossEntry.StartColumn;
            }
        }

        public int? ParentDownEntryIndex 
        {
            get 
            {
                if (ParentDownEntry == null)
                {
                    return null;
                }
                return Row - ParentDownEntry.StartRow;
            }
        }

        public bool StartsAcrossEntry
        {
            get
            {
                return ParentAcrossEntry != null &&
                    ParentAcrossEntryIndex == 0;
            }
        }

        public bool StartsDownEntry
        {
            get
            {
                return ParentDownEntry != null &&
                    ParentDownEntryIndex == 0;
            }
        }

        public bool FinishesAcrossEntry
        {
            get
            {
                // Example: with answer CAT the size is 3, so index 2 finishes the entry; Size
                // reads Answer.Length, so the parent's Answer must be set.
                return ParentAcrossEntry != null &&
                    ParentAcrossEntryIndex == ParentAcrossEntry.Size - 1;
            }
        }

        public bool FinishesDownEntry
        {
            get
            {
                return ParentDownEntry != null &&
                    ParentDownEntryIndex == ParentDownEntry.Size - 1;
            }
        }

        #endregion
        
        public override string ToString ()
        {
            return string.Format ("[WhiteSquareCell: Letter={0}, ParentAcrossEntry={1}, ParentDownEntry={2}, ParentAcrossEntryIndex={3}, ParentDownEntryIndex={4}, StartsAcrossEntry={5}, StartsDownEntry={6}, FinishesAcrossEntry={7}, FinishesDownEntry={8}]{9}", 
                Letter, 
                ParentAcrossEntry, 
                ParentDownEntry, 
                ParentAcrossEntryIndex, 
                ParentDownEntryIndex, 
                StartsAcrossEntry, 
                StartsDownEntry, 
                FinishesAcrossEntry, 
                FinishesDownEntry, 
                base.ToString ());
        }
    }
}

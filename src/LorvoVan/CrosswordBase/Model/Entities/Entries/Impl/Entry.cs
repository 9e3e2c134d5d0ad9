/*
 * Common state of across and down entries: start position, answer, clue, number and the white
 * cells they cover, with value equality; subclasses supply Key and Orientation.
 */
using System.Collections;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;

namespace LorvoVan.CrosswordBase.Model.Entities.Entries.Impl
{
    public abstract class Entry : IEntry
    {
        #region IEntry implementation

        public abstract int Key { get; protected set; }

        public abstract EntryOrientation Orientation { get; }

        #endregion
        
        public Entry(int row, int column)
        {
            StartRow = row;
            StartColumn = column;
            // Starts empty and is filled through the exposed list, since only the property setter
            // is private.
            Cells = new List<IWhiteSquareCell>();
        }

        #region IEntry implementation

        public string Answer { get; set; }

        public string Clue { get; set; }

        public int Number { get; set; }

        public int Size
        {
            get
            {
                // Reads Answer.Length, so Answer must be set before Size is used.
                return Answer.Length;
            }
        }

        public int StartRow { get; private set; }

        public int StartColumn { get; private set; }

        public IList<IWhiteSquareCell> Cells { get; private set; }

        #endregion

        public override bool Equals(object obj)
        {
            return Equals(obj as IEntry);
        }

        public bool Equals(IEntry entry)
        {
            if (ReferenceEquals(entry, null))
            {
                return false;
            }

            // Orientation, Clue and Key are not compared, so an across and a down entry with the
            // same number, start and answer are equal.
            return 
                Equals(Number, entry.Number) && 
                Equals(StartRow, entry.StartRow) && 
                Equals(StartColumn, entry.StartColumn) &&
                Equals(Answer, entry.Answer);
        }

        public override int GetHashCode()
        {
            // Hashing Answer alone agrees with Equals, since equal entries have equal answers.
            return Answer.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("[Entry: Answer={0}, Clue={1}, Number={2}, Size={3}, StartRow={4}, StartColumn={5}, Key={6}, Orientation={7}, Cells={8}]", Answer, Clue, Number, Size, StartRow, StartColumn, Key, Orientation, Cells);
        }
    }
}

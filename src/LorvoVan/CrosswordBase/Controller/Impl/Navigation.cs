/*
 * An immutable pair of a game entry and one of its white-square cells, held as read-only
 * references.
 */
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;

using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;

namespace LorvoVan.CrosswordBase.Controller.Impl
{
    public class Navigation
    {
        public readonly GameEntry Entry;
        public readonly GameWhiteSquareCell Cell;

        public Navigation(GameEntry entry, GameWhiteSquareCell cell)
        {
            this.Entry = entry;
            this.Cell = cell;
        }
    }
}

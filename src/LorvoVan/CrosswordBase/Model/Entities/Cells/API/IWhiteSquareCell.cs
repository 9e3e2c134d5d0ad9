/*
 * Declares a letter square in the model. It links to its across and down entries, gives its index
 * within each, and says whether it starts or finishes them; the indexes and Number are nullable
 * ints.
 */
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;

namespace LorvoVan.CrosswordBase.Model.Entities.Cells.API
{
    public interface IWhiteSquareCell : IGridCell
    {
        char Letter { get; }
        int? Number { get; }
        IAcrossEntry ParentAcrossEntry { get; }
        IDownEntry ParentDownEntry { get; }
        int? ParentAcrossEntryIndex { get; }
        int? ParentDownEntryIndex { get; }
        bool StartsAcrossEntry { get; }
        bool StartsDownEntry { get; }
        bool FinishesAcrossEntry { get; }
        bool FinishesDownEntry { get; }
    }
}

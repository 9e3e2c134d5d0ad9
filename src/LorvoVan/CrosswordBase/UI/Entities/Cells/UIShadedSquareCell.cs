using LorvoVan.CrosswordBase.UI.Entities.Cells;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Entities.Cells
{
    /// <summary>
    /// Represents a UI shaded square cell, as in one that holds no reference to a model cell.
    /// </summary>
    public class UIShadedSquareCell : UIGridCell
    {
    }
}

/*
 * Holds whether a cell is selected, and raises Changed only when Update flips that flag, so
 * repeated selection of the same cell produces one event.
 */
using System;
using LorvoVan.CrosswordBase.Controller.API.Cells;

namespace LorvoVan.CrosswordBase.Controller.Impl.Cells
{
    public class CellSelectionStateManager : ICellSelectionStateManager
    {
        public CellSelectionStateManager(bool isSelected)
        {
            IsSelected = isSelected;
        }

        public event EventHandler<CellSelectionStateEventArgs> Changed;

        public bool IsSelected { get; private set; }

        public void Update(bool isSelected)
        {
            // Equal values are ignored, so Update(true) on an already selected cell raises
            // nothing.
            if (isSelected != IsSelected)
            {
                IsSelected = isSelected;
                OnChanged(new CellSelectionStateEventArgs(isSelected));
            }
        }

        protected virtual void OnChanged(CellSelectionStateEventArgs e)
        {
            EventHandler<CellSelectionStateEventArgs> handler = Changed;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}

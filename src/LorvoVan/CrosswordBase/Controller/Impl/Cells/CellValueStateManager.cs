/*
 * Holds a cell's value state (such as Empty, Correct or Incorrect) and the derived flag
 * IncorrectValueStateFeedbackEnabled. After construction it raises Changed with both values
 * whenever either changes. It also stores the fill counts of the across and down parent entries,
 * which the owning cell pushes in. Each change to the show-errors setting or to a fill count
 * re-runs the flag computation.
 */
using System;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Impl.Cells
{
    public class CellValueStateManager : ICellValueStateManager
    {
        private bool _showErrorsEnabled;
        private int _acrossEntryFillCount;
        private int _downEntryFillCount;

        public CellValueStateManager(
			ValueState valueState,
            bool showErrorsEnabled,
            int acrossEntryFillCount,
            int downEntryFillCount)
        {
            ValueState = valueState;
            _showErrorsEnabled = showErrorsEnabled;
            _acrossEntryFillCount = acrossEntryFillCount;
            _downEntryFillCount = downEntryFillCount;
            // Passing false derives the initial flag without raising Changed; with
            // showErrorsEnabled false, the flag stays false.
            UpdateIncorrectValueStateFeedbackEnabled(false);
        }

        public event EventHandler<CellValueStateEventArgs> Changed;

        public ValueState ValueState { get; private set; }
        public bool IncorrectValueStateFeedbackEnabled { get; private set; }

        public void UpdateValueState(ValueState valueState)
        {
            // Only a real change raises Changed; the event carries the current feedback flag
            // unchanged.
            if (valueState != ValueState)
            {
                ValueState = valueState;
                OnChanged(new CellValueStateEventArgs(ValueState, IncorrectValueStateFeedbackEnabled));
            }
        }

        public void UpdateShowErrorsEnabled(bool showErrorsEnabled)
		{
            if (_showErrorsEnabled != showErrorsEnabled)
            {
                _showErrorsEnabled = showErrorsEnabled;
                // Example: built with false, then UpdateShowErrorsEnabled(true) sets the flag to
                // true and raises Changed with the current value state and true.
                UpdateIncorrectValueStateFeedbackEnabled(true);
            }
        }

        public void UpdateEntryFillCount(int fillCount, EntryOrientation orientation)
        {
            if (orientation == EntryOrientation.Across)
            {
                if(_acrossEntryFillCount != fillCount)
                {
                    _acrossEntryFillCount = fillCount;
                    UpdateIncorrectValueStateFeedbackEnabled(true);
                }
            }
            else
            {
                if(_downEntryFillCount != fillCount)
                {
                    _downEntryFillCount = fillCount;
                    UpdateIncorrectValueStateFeedbackEnabled(true);
                }
            }
        }

        private void UpdateIncorrectValueStateFeedbackEnabled(bool notifyChanges)
        {
            // The flag is taken from the show-errors setting alone and the fill counts do not
            // enter it, so a fill-count change by itself leaves the flag as it is and raises
            // nothing.
            bool incorrectValueStateFeedbackEnabledNew = _showErrorsEnabled;

            if (IncorrectValueStateFeedbackEnabled != incorrectValueStateFeedbackEnabledNew)
            {
                IncorrectValueStateFeedbackEnabled = incorrectValueStateFeedbackEnabledNew;
                if(notifyChanges)
                {
                    OnChanged(new CellValueStateEventArgs(ValueState, IncorrectValueStateFeedbackEnabled));
                }
            }
        }

        protected virtual void OnChanged(CellValueStateEventArgs e)
        {
            EventHandler<CellValueStateEventArgs> handler = Changed;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}

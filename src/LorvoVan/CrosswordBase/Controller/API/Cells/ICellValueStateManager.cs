/*
 * Declares a cell's value state (empty, correct or incorrect), whether incorrect-value feedback is
 * enabled, and a Changed event.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.API.Cells
{
    public enum ValueState
    {
        Empty,
        Correct,
        Incorrect
    }

    public interface ICellValueStateManager
    {
        event EventHandler<CellValueStateEventArgs> Changed;

        ValueState ValueState { get; }
        bool IncorrectValueStateFeedbackEnabled { get; }
    }
}

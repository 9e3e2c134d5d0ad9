/*
 * Two immutable holders: PuzzleFilledIncorrectlyState records how many cells are wrong, and
 * PuzzleFilledIncorrectlyEventArgs wraps that state for an event.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.API
{
    public class PuzzleFilledIncorrectlyState
    {
        /// <summary>
        /// A count of cells, stored exactly as passed in.
        /// </summary>
        public readonly int IncorrectCellCount;

        public PuzzleFilledIncorrectlyState(int incorrectCellCount)
        {
            IncorrectCellCount = incorrectCellCount;
        }
    }

    public class PuzzleFilledIncorrectlyEventArgs : EventArgs
    {
        public readonly PuzzleFilledIncorrectlyState State;

        public PuzzleFilledIncorrectlyEventArgs(PuzzleFilledIncorrectlyState state)
        {
            State = state;
        }
    }
}

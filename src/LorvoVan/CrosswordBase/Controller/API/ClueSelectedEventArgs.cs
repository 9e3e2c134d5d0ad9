/*
 * Event data for a clue selection, holding the clue and the ClueSelectedExplicity flag exactly as
 * the raiser supplied them.
 */
using System;
using LorvoVan.CrosswordBase.Controller.API.Clue;

namespace LorvoVan.CrosswordBase.Controller.API
{
    public class ClueSelectedEventArgs : EventArgs
    {
        public readonly bool ClueSelectedExplicity;
        public readonly IGameClue Clue;

        public ClueSelectedEventArgs(IGameClue clue, bool clueSelectedExplicity)
        {
            Clue = clue;
            ClueSelectedExplicity = clueSelectedExplicity;
        }
    }
}

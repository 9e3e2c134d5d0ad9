/*
 * Keeps the shared gameplay behaviour but blocks every change to the puzzle. Letter input and
 * deletion do nothing, every reveal reports false, the timer is never started or stopped, and
 * error display can be read but not changed. PuzzleFillState is a small value holder for blank and
 * incorrect cell counts.
 */
using UnityEngine;

using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;
using LorvoVan.CrosswordBase.Model.UserData.API;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Cells;

namespace LorvoVan.CrosswordBase.Controller.Impl
{
    public class PuzzleFillState
    {
        public readonly int BlankCellCount;
        public readonly int IncorrectCellCount;

        public PuzzleFillState(int blankCellCount, int incorrectCellCount)
        {
            BlankCellCount = blankCellCount;
            IncorrectCellCount = incorrectCellCount;
        }

        /// <summary>
        /// Depends only on blanks, so a grid with 0 blanks and 3 incorrect cells is still filled.
        /// </summary>
        public bool IsFilled { get { return BlankCellCount == 0; } }
    }

    public class GameplayControllerReadonly : GameplayController
    {
        public GameplayControllerReadonly(IGameManager gameManager, IGameplayControllerOutputPort outputPort)
            : base(gameManager, outputPort)
        {
        }

        public override void SetLetter(char letter)
        {
            // do nothing
        }

        public override void Delete()
        {
            // do nothing
        }

        public override bool RevealCurrentLetter()
        {
            // Returning false tells callers that nothing was revealed.
            return false;
        }

        public override bool RevealCurrentWord()
        {
            return false;
        }

        public override bool RevealAll()
        {
            return false;
        }

        protected override void StartTimeManager()
        {
            // do nothing
        }

        protected override void StopTimeManager()
        {
            // do nothing
        }

        public override bool ShowErrors
        {
            get { return base.ShowErrors; }
            // The setter ignores the value, so the getter keeps returning whatever the base class
            // already holds.
            set { /* do nothing */ }
        }
    }
}

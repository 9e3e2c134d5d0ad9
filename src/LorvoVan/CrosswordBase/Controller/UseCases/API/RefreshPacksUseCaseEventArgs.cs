/*
 * Carries whether a refresh of the packs produced a change.
 */
using System;

namespace LorvoVan.CrosswordBase.Controller.UseCases.API
{
    public class RefreshPacksUseCaseEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor and read-only afterwards.
        /// </summary>
        public readonly bool Changed;

        public RefreshPacksUseCaseEventArgs(bool changed)
        {
            Changed = changed;
        }
    }
}

/*
 * Declares controller callbacks; completion returns an IEnumerator so it can be stepped through.
 */
using System.Collections;

namespace LorvoVan.CrosswordBase.Controller.API
{
    public interface IGameplayControllerOutputPort
    {
        IEnumerator HandleGameCompleted();
        void HandleMainEntryChanged();
    }
}

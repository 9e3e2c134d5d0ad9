/*
 * Declares a command that is started explicitly and signals completion through Finished.
 */
using System;

namespace LorvoVan.CrosswordBase.Model.Downloaders.Impl.AWS.Commands
{
    public interface IDownloadPackCommand
    {
        event EventHandler Finished;
        void Start ();
    }
}

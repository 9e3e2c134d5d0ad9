/*
 * App start, resume, pause and quit events, plus the current session and its start time.
 */
using System;

namespace Brametor.Common.Lifecycle.API
{
    public interface IAppLifecycleManager
    {
        event EventHandler AppStarted;
        event EventHandler AppResumed;
        event EventHandler AppPaused;
        event EventHandler AppQuit;

        IAppSession Session { get; }
    }
}

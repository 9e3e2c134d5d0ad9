using System;
using System.Collections;

namespace Brametor.Common.Utils
{
    /// <summary>
    /// Hands an action, such as an SDK callback, to the main loop, which runs it on its next frame.
    /// </summary>
    public static class MainThreadHelper
    {
        public static void InvokeOnMainThread(Action action)
        {
            new Task(InvokeOnNextFrame(action));
        }

        private static IEnumerator InvokeOnNextFrame(Action action)
        {
            yield return null;
            action.InvokeSafely();
        }
    }
}

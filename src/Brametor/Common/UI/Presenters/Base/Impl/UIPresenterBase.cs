/*
 * Base MonoBehaviour for presenters. It provides helpers that run an action after a delay through
 * a coroutine on this object, or on the main thread through MainThreadHelper.
 */
using System;
using System.Collections;
using Brametor.Common.Utils;
using UnityEngine;

namespace Brametor.Common.UI.Presenters.Base.Impl
{
    public abstract class UIPresenterBase : MonoBehaviour
    {
        #region Protected methods
        
        /// <summary>
        /// A null delay means zero seconds. The coroutine belongs to this MonoBehaviour, so the
        /// action does not run if the object is destroyed first.
        /// </summary>
        protected void PerformAction(Action action, float? delay = null)
        {
            StartCoroutine(PerformCoroutineAction(action, delay));
        }
            
        protected IEnumerator PerformCoroutineAction(Action action, float? delay = null)
        {
            yield return new WaitForSeconds(delay.GetValueOrDefault(0));
            action.InvokeSafely();
        }
            
        protected void PerformActionOnMainThread(Action action)
        {
            MainThreadHelper.InvokeOnMainThread(action);
        }

        #endregion
    }
}

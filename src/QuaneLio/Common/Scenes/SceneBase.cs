/*
 * Base MonoBehaviour for scenes that routes the hardware back and menu keys, polled in Update.
 * Escape goes first to the ad back-button handler, then to HUDManager_New, and only then to the
 * scene's OnBackButtonPressed. Menu skips the ad handler. It also offers delayed actions run as
 * coroutines, main-thread dispatch, and the AdsManager from a GameContext that is looked up
 * lazily.
 */
using System;
using QuaneLio.Common.Context;
using Brametor.Common.Ads.API;
using Brametor.Common.SocialPlatforms.API;
using UnityEngine;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UI.HUDs.Impl;
using System.Collections;
using Brametor.Common.Scenes;
using Brametor.Common.Settings.API;

namespace QuaneLio.Common.Scenes
{
    public abstract class SceneBase : MonoBehaviour, IBackButtonListener, IMenuButtonListener
    {
        #region  Members
        private GameContext _gameContext;
        #endregion

        #region Properties
        private GameContext GameContext
        {
            get
            {
                if (_gameContext == null)
                {
                    // The lookup runs once and is cached; Unity's overloaded == makes the getter
                    // search again if the cached context is destroyed.
                    _gameContext = GameObject.FindObjectOfType<GameContext>();
                }

                return _gameContext;
            }
        }

        protected IAdsManager AdsManager
        {
            get { return GameContext.AdsManager; }
        }
        #endregion

        #region Methods

        #region Unity methods
        /// <summary>
        /// Base method called on initialization.
        /// </summary>
        protected virtual void Awake()
        {
        }

        /// <summary>
        /// Base method called when the object starts.
        /// </summary>
        protected virtual void Start()
        {
        }
            
        protected virtual void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // An ad that reports it handled the key stops the press here, so HUDs and the
                // scene never see it.
                if (AdBackButtonHandler != null && AdBackButtonHandler.OnBackPressed())
                {
                    return;
                }
                HandleBackButtonPressed();
            }
            else if (Input.GetKeyDown(KeyCode.Menu))
            {
                HandleMenuButtonPressed();
            }
        }

        protected virtual void OnGUI()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }
        #endregion
            
        #region Utility

        protected void PerformAction(Action action, float? delay = null)
        {
            StartCoroutine(PerformCoroutineAction(action, delay));
        }
            
        protected IEnumerator PerformCoroutineAction(Action action, float? delay = null)
        {
            // With a null delay, StartCoroutine runs the action before PerformAction returns; any
            // non-null delay, including 0, defers it past a yield.
            if (delay != null)
            {
                yield return new WaitForSeconds(delay.Value);
            }
            action.InvokeSafely();
        }
            
        protected void PerformActionOnMainThread(Action action)
        {
            Brametor.Common.Utils.MainThreadHelper.InvokeOnMainThread(action);
        }
            
        #endregion
            
        #region IBackButtonListener
        public abstract void OnBackButtonPressed();
        #endregion
            
        #region IMenuButtonListener
        public abstract void OnMenuButtonPressed();
        #endregion
            
        #region Private
        private void HandleBackButtonPressed()
        {
            // A HUD that handles the key, for example by closing itself, keeps the press from the
            // scene.
            if (!HUDManager_New.HandleBackButtonPressed())
            {
                OnBackButtonPressed();
            }
        }

        private void HandleMenuButtonPressed()
        {
            if (!HUDManager_New.HandleMenuButtonPressed())
            {
                OnMenuButtonPressed();
            }
        }

        #endregion
            
        #region Abstract
        public abstract IHUDManager HUDManager_New { get; }
        protected abstract bool IsLandscape { get; }

        protected abstract IAdBackButtonHandler AdBackButtonHandler { get; }
        #endregion
        #endregion
    }
}

/*
 * Base MonoBehaviour for modal HUDs, moving through None, Showing, Shown, Dismissing and
 * Dismissed. Init sizes the full-screen overlay and its collider to the screen and sets the panel
 * depth. Show activates the GameObject, and Dismiss sets the animator's Dismissed flag. The public
 * HandleShowHUDAnimationStart and HandleShowHUDAnimationEnd methods read that flag to finish
 * showing or dismissing. A Dismiss requested before the HUD is shown is held and run from
 * HandleHUDShown. Shown, Dismissed and TappedOutside tell owners such as HUDManager about each
 * step.
 */
using System;
using System.Collections;
using QuaneLio.Common.Scenes;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.Utils;
using Brametor.Common.Scenes;
using Brametor.Common.UI.Impl.Components;
using UnityEngine;

namespace Brametor.Common.UI.HUDs.Impl
{
    public abstract class HUD : MonoBehaviour, IHUD, IBackButtonListener, IMenuButtonListener
    {
        #region Data members

        public UIPanel Panel;
        public UIWidget ScreenOverlay;
        public Animator Animator;

        /// <summary>
        /// State is None (the enum default) before Init. Only Show, Dismiss, HandleHUDShown,
        /// HandleHUDDismissed and SetupHUD change it.
        /// </summary>
        protected enum HUDState
        {
            None,
            Showing,
            Shown,
            Dismissing,
            Dismissed
        }

        private HUDState _state;

        /// <summary>
        /// A single deferred action run once after the HUD finishes showing. Only Dismiss stores
        /// into it, so several early Dismiss calls collapse into one.
        /// </summary>
        private Action postShowAction = null;

        /// <summary>
        /// Animator bool parameter. Dismiss sets it true, and the animation handlers read it to
        /// choose between finishing the show and treating the HUD as dismissed.
        /// </summary>
        private const string kDismissedAnimatorKey = "Dismissed";

        /// <summary>
        /// Null until Init. SetupHUD dereferences it.
        /// </summary>
        public HUDSetup HUDSetup { get; private set; }

        /// <summary>
        /// Stays true once set, unlike State.
        /// </summary>
        public bool WasShown { get; private set; }

        public bool WasDismissed { get; private set; }

        #endregion

        #region Events

        public event EventHandler Shown;
        public event EventHandler Dismissed;
        public event EventHandler TappedOutside;

        protected virtual void OnShown(EventArgs e)
        {
            var handler = Shown;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnDismissed(EventArgs e)
        {
            var handler = Dismissed;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnTappedOutside(EventArgs e)
        {
            var handler = TappedOutside;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region IBackButtonListener implementation

        public abstract void OnBackButtonPressed();

        #endregion

        #region IMenuButtonListener implementation

        public abstract void OnMenuButtonPressed();

        #endregion

        #region Initialization

        /// <summary>
        /// Must run before Show. SetupHUD dereferences ScreenOverlay, its BoxCollider and Panel, so
        /// those serialized fields must be assigned in the prefab.
        /// </summary>
        public void Init(HUDSetup hudSetup)
        {
            if (hudSetup == null)
            {
                throw new ArgumentNullException("hudSetup");
            }

            HUDSetup = hudSetup;
            SetupHUD();
        }

        #endregion

        #region IHUD implementation

        public virtual void Show()
        {
            // Only a HUD in None can be shown. Repeat calls and calls after dismissal are ignored
            // unless Init resets the state.
            if (State != HUDState.None)
            {
                return;
            }

            this.State = HUDState.Showing;
            // The state becomes Shown only later, in HandleHUDShown.
            gameObject.SetActive(true);
        }

        public virtual void Dismiss()
        {
            // In None or Showing, the request is stored and run again after showing completes. In
            // Dismissing or Dismissed it is dropped.
            if (State != HUDState.Shown)
            {
                if (State == HUDState.None || State == HUDState.Showing)
                {
                    postShowAction = Dismiss;
                }
                return; 
            }

            this.State = HUDState.Dismissing;
            // Starts the dismiss path. The Dismissed event is raised later, from
            // HandleHUDDismissed.
            Animator.SetBool(kDismissedAnimatorKey, true);
        }

        #endregion

        #region Protected methods
        
        /// <summary>
        /// The coroutine belongs to this MonoBehaviour, so the action does not run if the object is
        /// destroyed before the wait ends. A null delay means zero seconds.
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

        #region Template methods

        protected virtual int HUDPanelDepth
        {
            get
            {
                return UIComponentsContants.HUDPanelDepth;
            }
        }

        /// <summary>
        /// Button and tap-outside events are forwarded only while fully Shown, so input during the
        /// show or dismiss animation is dropped. Subclasses may override this.
        /// </summary>
        protected virtual bool ForwardButtonEvents
        {
            get
            {
                return State == HUDState.Shown;
            }
        }

        /// <summary>
        /// Only this class sets State; subclasses can only read it.
        /// </summary>
        protected HUDState State {
            get
            {
                return _state;
            }

            private set
            {
                _state = value;
            }
        }

        /// <summary>
        /// Empty virtual Unity messages, so subclasses can override them and call base uniformly.
        /// </summary>
        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        #endregion

        #region Auxiliary methods

        private void SetupHUD()
        {
            // Resetting to None here lets a second Init make the HUD showable again.
            State = HUDState.None;

            // The casts truncate: a width of 1136.7 becomes 1136 for the widget, while the
            // collider below keeps 1136.7.
            ScreenOverlay.width = (int)HUDSetup.ScreenSize.x;
            ScreenOverlay.height = (int)HUDSetup.ScreenSize.y;

            var screenOverlayBoxCollider = ScreenOverlay.gameObject.GetComponent<BoxCollider>();
            // Only x and y are resized to the screen; the collider's existing depth is kept.
            screenOverlayBoxCollider.size = new Vector3(
                HUDSetup.ScreenSize.x,
                HUDSetup.ScreenSize.y,
                screenOverlayBoxCollider.size.z
            );

            Panel.depth = HUDPanelDepth;
        }

        #endregion

        #region Event handlers

        public void HandleHUDShown()
        {
            State = HUDState.Shown;
            WasShown = true;
            OnShown(EventArgs.Empty);
            // The deferred Dismiss runs after the Shown listeners. It is then cleared, so a later
            // call does not repeat it.
            postShowAction.InvokeSafely();
            postShowAction = null;
        }

        /// <summary>
        /// With keepGameObject true, the HUD stays alive and Panel.depth drops by one (10 becomes
        /// 9). Otherwise the GameObject is destroyed through NGUITools.
        /// </summary>
        public void HandleHUDDismissed(bool keepGameObject = false)
        {
            State = HUDState.Dismissed;
            WasDismissed = true;
            OnDismissed(EventArgs.Empty);

            if (keepGameObject)
            {
                Panel.depth--;
            }
            else
            {
                NGUITools.Destroy(gameObject);
            }
        }

        public void HandleShowHUDAnimationStart()
        {
            // If dismissal was already flagged when the show animation starts, the HUD goes
            // straight to Dismissed and is destroyed.
            if (Animator.GetBool(kDismissedAnimatorKey))
            {
                HandleHUDDismissed();
            }
        }
        
        public void HandleShowHUDAnimationEnd()
        {
            // Finishes showing only when no dismissal was flagged on the animator.
            if (!Animator.GetBool(kDismissedAnimatorKey))
            {
                HandleHUDShown();
            }
        }

        public void HandleTapOutside()
        {
            if (ForwardButtonEvents)
            {
                OnTappedOutside(EventArgs.Empty);
            }
        }

        #endregion
    }
}

/*
 * Runs the crossword gameplay scene: it builds a gameplay controller, lays out the keyboard, grid
 * and clue views, and turns taps into controller calls. Awake creates an editable or read-only
 * controller and trims the prefab cell arrays to the puzzle's size. Start then runs PerformStart,
 * which spreads setup over several frames before starting the controller, the clock loop, the
 * intro and the first-time walkthrough. Controller events flow back into clue panels, sounds and
 * scene events, which the use cases built in MakeUseCases consume. OnEnable and OnDisable pair
 * every subscription, and OnDisable also closes, disposes and clears the controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brametor.Common.App;
using Brametor.Common.Install.API;
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Settings.API;
using Brametor.Common.Utils;
using Brametor.Common.UI.HUDs.Impl;
using Brametor.Common.UseCases.AskUserRatingOrFeedback.API;
using Brametor.Common.UseCases.Vignette.API;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Controller.Impl;
using LorvoVan.CrosswordBase.Model.Appearance.API;
using LorvoVan.CrosswordBase.Model.LookUp.API;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Purchasing.API.Products;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UI.Appearance;
using LorvoVan.CrosswordBase.UI.Entities.Cells;
using LorvoVan.CrosswordBase.UI.Entities.Clues;
using LorvoVan.CrosswordBase.UI.HUDs;
using LorvoVan.CrosswordBase.UI.Language;
using LorvoVan.CrosswordBase.UI.Presenters;
using LorvoVan.CrosswordBase.UI.Scenes.Base;
using LorvoVan.CrosswordBase.UI.UseCases.AskUserRatingOrFeedback.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.GameFilledIncorrectly.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.API;
using LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.Vignette.Impl;
using LorvoVan.CrosswordBase.UI.Utils;
using LorvoVan.CrosswordBase.UseCases.GameClosedInterstitial.API;
using LorvoVan.CrosswordBase.UseCases.GameClosedInterstitial.Impl;
using LorvoVan.CrosswordBase.UseCases.LookUp.API;
using LorvoVan.CrosswordBase.UseCases.LookUp.Impl;
using LorvoVan.CrosswordBase.UseCases.ManageGameplayAppearance.Impl;
using LorvoVan.CrosswordBase.UseCases.UserAnalytics.API;
using Brametor.Common.UI;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;


using IPuzzleFilledIncorrectlyUseCaseOutputPort = LorvoVan.CrosswordBase.UI.UseCases.GameFilledIncorrectly.Impl.IPuzzleFilledIncorrectlyUseCaseOutputPort;

using IVignetteInterstitialUseCaseOutputPort = Brametor.Common.UseCases.Vignette.API.IVignetteInterstitialUseCaseOutputPort;

using IAskUserRatingOrFeedbackUseCase = Brametor.Common.UseCases.AskUserRatingOrFeedback.API.IAskUserRatingOrFeedbackUseCase;
using ICrossPromotionAdUseCaseInputPort = Brametor.Common.UseCases.CrossPromotion.API.ICrossPromotionAdUseCaseInputPort;
using ICrossPromotionAdUseCaseOutputPort = Brametor.Common.UseCases.CrossPromotion.API.ICrossPromotionAdUseCaseOutputPort;
using IRevealItemEvents = LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.API.IRevealItemEvents;
using RevealItemEventArgs = LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.API.RevealItemEventArgs;
using WalkthroughHUDDeps = LorvoVan.CrosswordBase.UI.HUDs.WalkthroughHUDDeps;
using LorvoVan.CrosswordBase.Scenes.API;

namespace LorvoVan.CrosswordBase.UI.Scenes {
    /// <summary>
    /// Acts as the output port for the gameplay controller and for several use cases at once.
    /// MakeUseCases passes `this` into those use cases, so they reach the scene through these
    /// interfaces and the events declared below.
    /// </summary>
    public abstract class GameplayBase : CrosswordUseCaseSceneBase,
        IGameplayControllerOutputPort,
        ICrosswordGameplayEvents,
        IRevealItemEvents,
        IAssistanceEvents,
        ILookUpUseCaseOutputPort,
        IVignetteInterstitialUseCaseOutputPort,
        IPuzzleFilledIncorrectlyUseCaseOutputPort
    {
        
    #region Variables
        
#region Properties

        /// <summary>
        /// Event that is raised when the user completes an entry.
        /// </summary>
        public event EventHandler<EntryCompletedEventArgs> EntryCompleted;

        /// <summary>
        /// Event that is raised when the game is abandoned.
        /// </summary>
        public event EventHandler GameAbandoned;

        /// <summary>
        /// Event that is raised when the player clears errors.
        /// </summary>
        public event EventHandler ClearedErrors;

        #region Puzzle Complete Presenter

        /// <summary>
        /// Event that is raised when the congratulations HUD is shown.
        /// </summary>
        public event EventHandler<CongratulationsHUDEventArgs> CongratulationsHUDShown;

        /// <summary>
        /// Event that is raised when the congratulations HUD is dismissed.
        /// </summary>
        public event EventHandler<CongratulationsHUDEventArgs> CongratulationsHUDDismissed;

        /// <summary>
        /// Event that is raised when the congratulations HUD is minimized.
        /// </summary>
        public event EventHandler<CongratulationsHUDEventArgs> CongratulationsHUDMinimized;

        #endregion

        #region VignetteInterstitial UseCase

        /// <summary>
        /// Event that is raised when the vignette animation completes.
        /// </summary>
        public event EventHandler VignetteAnimationCompleted;

        #endregion

        #region GameplayAnalyticsUseCase

        /// <summary>
        /// Event that is raised when the user consumes a revel item.
        /// </summary>
        public event EventHandler<RevealItemEventArgs> RevealItemConsumed;

        #endregion

#endregion

        /// <summary>
        /// AnimateClueChangeIfAllowed plays a clip on this animator whenever the main entry
        /// changes, but only while cell animations are on.
        /// </summary>
        public Animator ClueAnimator;

        /// <summary>
        /// PlayerPrefs key behind the static WalkthroughShown flag.
        /// </summary>
        private const string walkthroughShownKey = "mobi.lorvovan.crosswordbase.WalkthroughShown";

        /// <summary>
        /// Last elapsed time written to LbTime. It stays null until the first UpdateTimeLabel call,
        /// so that first call always writes the label.
        /// </summary>
        private int? totalMilliseconds;

        /// <summary>
        /// Local-clock ticks of the last keyboard press, written by HandleGameActionPerformed.
        /// </summary>
        private long? lastKeyboardTouchDateTicks;

        private const float keyboardSequenceInterval = 1100f;

        
        /// <summary>
        /// Backing field for AssistanceContainerVisible. It starts false, so the container is
        /// treated as hidden until the toggle turns it on.
        /// </summary>
        private bool _assistanceContainerVisible;

        public UIPanel AssistancePanel;
        public UIWidget AssistanceOverlay;
        public UIToggle TgAssistance;
        public TweenAlpha AssistanceContainerFadeIn;
        public TweenAlpha AssistanceContainerFadeOut;
        public TweenAlpha AssistanceContainerOverlayFadeIn;
        public TweenAlpha AssistanceContainerOverlayFadeOut;
        public UIToggle TgShowErrors;
        public UIWidget BtClearErrorsContainer;
        public UIWidget BtClearErrors;
        public UILabel LbBtClearErrors;

        /// <summary>
        /// The clip plays by its state name, so the animator controller must have a state called
        /// "ClueChangeAnimation".
        /// </summary>
        private void AnimateClueChangeIfAllowed()
        {
            if (GameManager.CellAnimationsEnabled)
            {
                ClueAnimator.Play("ClueChangeAnimation");
            }
        }

        /// <summary>
        /// Changing this value starts a fade. Setting the same value again is a no-op, so repeated
        /// toggle callbacks do not restart the tweens.
        /// </summary>
        private bool AssistanceContainerVisible
        {
            get { return _assistanceContainerVisible; }

            set
            {
                if (value != _assistanceContainerVisible)
                {
                    _assistanceContainerVisible = value;

                    // Disables the assistance toggle while a fade runs. The FadeIn or FadeOut
                    // finished handler turns it back on, so a second tap cannot start the opposite
                    // fade halfway through.
                    AssistanceContainerToggleAllowed = false;

                    if (_assistanceContainerVisible)
                    {
                        // Refreshes the labels and checkboxes before the panel becomes visible, so
                        // it never shows stale error counts.
                        UpdateAssistanceContainerOptions();

                        // The panel and overlay are activated before their fade-in tweens start,
                        // because tweens on inactive objects would not render.
                        AssistancePanel.gameObject.SetActive(true);
                        AssistanceOverlay.gameObject.SetActive(true);

                        AssistanceContainerFadeIn.SetOnFinished(HandleAssistanceContainerFadeInFinished);
                        StartTweenAlpha(AssistanceContainerFadeIn);
                        StartTweenAlpha(AssistanceContainerOverlayFadeIn);
                    }
                    else
                    {
                        // For fade-out, the objects stay active until
                        // HandleAssistanceContainerFadeOutFinished, so the alpha tween can be seen
                        // before they are deactivated.
                        AssistanceContainerFadeOut.SetOnFinished(HandleAssistanceContainerFadeOutFinished);

                        StartTweenAlpha(AssistanceContainerFadeOut);
                        StartTweenAlpha(AssistanceContainerOverlayFadeOut);
                    }
                }
            }
        }

        /// <summary>
        /// Whether the user may open or close the container. It is stored as TgAssistance.enabled,
        /// so disabling it also stops the toggle from reacting to taps.
        /// </summary>
        private bool AssistanceContainerToggleAllowed
        {
            get { return TgAssistance.enabled; }
            set { TgAssistance.enabled = value; }
        }

        /// <summary>
        /// Resets the tween before playing, so each open or close starts from the tween's `from`
        /// alpha and not from wherever the last run stopped.
        /// </summary>
        private void StartTweenAlpha(TweenAlpha tween)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }

        private void HandleAssistanceContainerFadeInFinished()
        {
            AssistanceContainerToggleAllowed = true;
        }

        /// <summary>
        /// Deactivates the panel and overlay only here, after the fade-out completes.
        /// </summary>
        private void HandleAssistanceContainerFadeOutFinished()
        {
            AssistanceContainerToggleAllowed = true;

            AssistancePanel.gameObject.SetActive(false);
            AssistanceOverlay.gameObject.SetActive(false);
        }

        /// <summary>
        /// Sets only the toggle's value. The panel itself is driven by AssistanceContainerVisible,
        /// which HandleToggleAssistanceChanged sets. The call does nothing while a fade is running,
        /// because the toggle is disabled then.
        /// </summary>
        private void ShowAssistanceContainer()
        {
            if (AssistanceContainerToggleAllowed)
            {
                TgAssistance.value = true;
            }
        }

        private void DismissAssistanceContainer()
        {
            if (AssistanceContainerToggleAllowed)
            {
                TgAssistance.value = false;
            }
        }

        /// <summary>
        /// Recomputes the Clear label, the Show Errors checkbox and the Clear button's state from
        /// the controller. The assistance toggle, the Show Errors toggle, the incorrect-count event
        /// and PerformStart all call it.
        /// </summary>
        private void UpdateAssistanceContainerOptions()
        {
            var showErrorsEnabled = GameplayController.ShowErrors;
            var incorrectCellCount = GameplayController.IncorrectCellCount;
            // Clearing is offered only when errors are shown and at least one cell is wrong. For
            // example, ShowErrors on with 3 incorrect cells gives true, and ShowErrors off with 3
            // incorrect cells gives false.
            var canClearErrors = showErrorsEnabled && incorrectCellCount > 0;

            // Message for the clear button and for the row below showing incorrect cells count.
            var baseMessageClear = Localization.Get("Clear", true);

            // Message below Clear to show the number of incorrect cells.
            LbBtClearErrors.text = incorrectCellCount > 0 ? $"{baseMessageClear} [9f]({incorrectCellCount})" : baseMessageClear;

            // Update show error options when checkbox tween finishes.
            Action action = () =>
            {
                TgShowErrors.value = showErrorsEnabled;

                var clearErrorsCollider = BtClearErrors.gameObject.GetComponent<BoxCollider>();

                // Colliders are used to check the inputs. Therefore, if the player cannot undo
                // the incorrect cells, we should also disable the collider of BtClear.
                clearErrorsCollider.enabled = canClearErrors;

                // Fully visible when clearing is possible. Half visible when errors are shown but
                // none are wrong. Hidden when Show Errors is off.
                BtClearErrorsContainer.alpha = canClearErrors ? 1f :
                    showErrorsEnabled ? 0.5f : 0f;
            };

            // Update options after the checkbox tween finishes, to have a nicer feedback to the user.
            var checkTweenDuration = canClearErrors ? TgShowErrors.tween.duration : 0;
            // The delay is the checkbox tween's duration only when clearing is possible; otherwise
            // it is 0, so the update is not held back when no Clear button will appear.
            PerformAction(action, checkTweenDuration);
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnClearedErrors(EventArgs e)
        {
            var handler = ClearedErrors;
            if (handler != null) handler(this, e);
        }

        #region Events

        #region Assistance

        /// <summary>
        /// Entry point for the assistance toggle. AssistanceContainerVisible does the fading and
        /// ignores a value equal to the current one.
        /// </summary>
        public void HandleToggleAssistanceChanged(bool isOn)
        {
            AssistanceContainerVisible = isOn;
        }

        public void HandleAssistanceContainerOverlayTapped()
        {
            DismissAssistanceContainer();
        }

        public void HandleToggleShowErrorsChanged(bool isOn)
        {
            // The equality check stops a loop if the toggle reports the programmatic
            // `TgShowErrors.value` assignment in UpdateAssistanceContainerOptions back to this
            // handler.
            if (isOn != GameplayController.ShowErrors)
            {
                GameplayController.ShowErrors = isOn;
                UpdateAssistanceContainerOptions();
            }
        }

        public void HandleBtClearErrorsClicked()
        {
            foreach (var cell in UIWhiteSquareCells)
            {
                if (cell.GameWhiteSquareCell.CellValueStateManager.ValueState != ValueState.Incorrect)
                {
                    cell.PerformFadeOutAnimation(2);
                }
            }

            // The fade animations are started before the controller clears the errors.
            // ClearedErrors is raised only after the controller has finished.
            GameplayController.ClearErrors();

            OnClearedErrors(EventArgs.Empty);
        }

        /// <summary>
        /// Handle incorrect cell count property changes to update assistance container checkboxes and labels.
        /// </summary>
        /// <param name="sender">Sent by the controller.</param>
        /// <param name="e">Event args. No custom event args for this event.</param>
        private void HandleIncorrectCellCountChanged(object sender, EventArgs e)
        {
            UpdateAssistanceContainerOptions();
        }


        #endregion

        /// <summary>
        /// Each of the keyboard and navigation handlers below first records a keyboard touch
        /// through HandleKeyboardButtonTouched, then forwards one call to the controller.
        /// </summary>
        public void OnBtSettingsClicked()
        {
            ShowSettingsHUD();
        }

        public void OnBtPreviousWordClicked()
        {
            HandleKeyboardButtonTouched();

            GameplayController.NavigateToPreviousWord();
        }

        public void OnBtPreviousLetterClicked()
        {
            HandleKeyboardButtonTouched();

            GameplayController.NavigateToPreviousLetter();
        }

        public void OnBtNextWordClicked()
        {
            HandleKeyboardButtonTouched();

            GameplayController.NavigateToNextWord();
        }

        public void OnBtNextLetterClicked()
        {
            HandleKeyboardButtonTouched();

            GameplayController.NavigateToNextLetter();
        }

        public void OnBtToggleOrientationClicked()
        {
            HandleKeyboardButtonTouched();

            GameplayController.ToggleOrientation();
        }

        public void OnBtDeleteClicked()
        {
            HandleKeyboardButtonTouched();

            GameplayController.Delete();
        }

        public void OnBtLetterClicked(GameObject button)
        {
            HandleKeyboardButtonTouched();

            // GetComponentsInChildren also searches the button itself, so the first UILabel found
            // there or below supplies the letter. The label's text must not be empty, or indexing
            // its first character throws.
            var label = button.GetComponentsInChildren<UILabel>()[0];
            var letter = label.text.ToCharArray()[0];

            GameplayController.SetLetter(letter);
        }

        public void OnBtRevealLetterClicked()
        {
            Action action = () =>
            {
                // The controller reports whether anything was revealed. The analytics event, the
                // help sound and the action record happen only on true, so a cell with nothing to
                // reveal consumes nothing here.
                if (GameplayController.RevealCurrentLetter())
                {
                    OnRevealItemConsumed(new RevealItemEventArgs(Model.API.InventoryItem.RevealLetter));
                    AudioManager.PlayHelp(true);

                    HandleGameActionPerformed(GameAction.RevealItemUsed);
                }
            };

            action();
        }

        public void OnBtRevealWordClicked()
        {
            Action action = () =>
            {
                if (GameplayController.RevealCurrentWord())
                {
                    OnRevealItemConsumed(new RevealItemEventArgs(Model.API.InventoryItem.RevealWord));
                    AudioManager.PlayHelp(true);

                    HandleGameActionPerformed(GameAction.RevealItemUsed);
                }
            };

            action();
        }

        public void OnBtRevealAllClicked()
        {
            ShowRevealAllConfirmation();
        }

        public void OnBtLookupClicked()
        {
            Action action = () =>
            {
                // CurrentLookUpParams is read when the button is tapped, so the lookup uses
                // whichever entry is selected at that moment.
                lookUpUseCase.LookUp(GameplayController.CurrentLookUpParams);
            };

            action();
        }

        protected void ShowRevealAllConfirmation()
        {
            // After Yes, HandleUserConfirmedRevealAll runs with a 0.3 delay, and PerformRevealAll
            // waits a further 0.1 s before calling the controller. That gives about 0.4 s from the
            // tap to the reveal.
            Action yesAction = () =>
            {
                PerformAction(HandleUserConfirmedRevealAll, 0.3f);
            };

            Action noAction = HandleUserDeniedRevealAll;

            // noAction is passed twice, so the third callback is handled the same as No.
            ShowHUD(RevealAllConfirmationHUDOptions.Make(yesAction, noAction, noAction));
        }

        protected void ShowIncorrectCellsFeedbackHUD(int incorrectCellCount, Action yesAction, Action noAction)
        {
            ShowHUD(PuzzleFilledIncorrectlyHUDOptions.Make(incorrectCellCount, yesAction, noAction));
        }

        private void HandleUserConfirmedRevealAll()
        {
            OnRevealItemConsumed(new RevealItemEventArgs(Model.API.InventoryItem.RevealAll));

            StartCoroutine(PerformRevealAll(0.1f));

            HandleGameActionPerformed(GameAction.RevealItemUsed);
        }

        private void HandleUserDeniedRevealAll()
        {
        }

        /// <summary>
        /// The help sound plays only when the controller's RevealAll returns true.
        /// </summary>
        private IEnumerator PerformRevealAll(float delay)
        {
            yield return new WaitForSeconds(delay);

            if (GameplayController.RevealAll())
            {
                AudioManager.PlayHelp(true);
            }
        }

        /// <summary>
        /// Builds a fresh settings HUD each time it is opened and copies every current option into
        /// it. The lambdas subscribed below write each change straight back to GameManager or to
        /// the use cases.
        /// </summary>
        private void ShowSettingsHUD()
        {
            var puzzleMetadata = GameManager.CurrentGame.PuzzleMetadata;
            var title = puzzleMetadata.Title;
            // Puzzles with no author show the pack's title instead. CurrentPuzzleInfo uses the
            // same fallback.
            var author = string.IsNullOrEmpty(puzzleMetadata.Author)
                ? CurrentPuzzleInfo.CurrentPack.Title
                : puzzleMetadata.Author;

            var setup = new GameplaySettingsHUDSetup
            {
                IsReadonly = !CurrentGameIsPlayable,
                PuzzleTitle = title,
                PuzzleAuthor = author,
                Sounds = GameManager.SoundsEnabled,
                CellAnimations = GameManager.CellAnimationsEnabled,
                SkipFilledCells = GameManager.SkipFilledCells,
                ShowAnswerLength = GameManager.ShowAnswerLength,
                LockCorrectWords = GameManager.LockCorrectWords,
                ShowClock = GameManager.GameTimerEnabled,
                LookUpSources = lookUpUseCase.LookUpSources,
                UserPreferredLookUpSource = lookUpUseCase.UserPreferredLookUpSource,
                GameplayAppearances = gameplayAppearanceUseCase.GameplayAppearances,
                UserPreferredGameplayAppearance = gameplayAppearanceUseCase.UserPreferredGameplayAppearance
            };

            // A game that is not playable gets the read-only prefab, and its setup is marked
            // IsReadonly as well.
            var hudPrefab = CurrentGameIsPlayable ? SettingsHUDPrefab : SettingsReadonlyHUDPrefab;

            var settingsHUD = CrosswordHUDHelper.ShowGameplaySettingsHUD(UIRoot.gameObject, hudPrefab, setup);

            // Tapping outside and the close button both only dismiss the HUD. Any option already
            // changed stays changed, because every change is written as it happens.
            settingsHUD.TappedOutside += (sender, e) => 
            {
                settingsHUD.Dismiss();
            };

            settingsHUD.BtCloseClicked += (sender, e) =>
            {
                settingsHUD.Dismiss();
            };

            settingsHUD.BtMenuClicked += (sender, e) =>
            {
                settingsHUD.Dismiss();

                // The menu is opened only after the HUD reports that it was dismissed.
                // NavigateToPackMenu waits for this so two HUD transitions never overlap.
                StartCoroutine(NavigateToPackMenu(settingsHUD));
            };

            settingsHUD.BtInstructionsClicked += (sender, e) =>
            {
                // Like Menu, Instructions waits until the HUD reports dismissal before the
                // walkthrough opens, so the two HUDs never overlap.
                settingsHUD.Dismiss();

                StartCoroutine(ShowWalkthroughHUD(settingsHUD));
            };

            settingsHUD.SoundsValueChanged += (sender, e) => 
            {
                GameManager.SoundsEnabled = e.Value;
            };

            settingsHUD.SkipFilledCellsValueChanged += (sender, e) => 
            {
                GameManager.SkipFilledCells = e.Value;
            };

            settingsHUD.ShowAnswerLengthValueChanged += (sender, e) => 
            {
                GameManager.ShowAnswerLength = e.Value;
            };

            settingsHUD.LockCorrectWordsValueChanged += (sender, e) => 
            {
                GameManager.LockCorrectWords = e.Value;
            };

            settingsHUD.UserPreferredLookUpSourceChanged += (sender, e) => 
            {
                lookUpUseCase.UserPreferredLookUpSource = e.Value;
            };

            // Switches the appearance right away. Passing true makes SetupGameplayAppearance
            // redraw every cell and both big clues.
            settingsHUD.UserPreferredGameplayAppearanceChanged += (sender, e) => 
            {
                gameplayAppearanceUseCase.UserPreferredGameplayAppearance = e.Value;
                SetupGameplayAppearance(true);
            };

            // Pushes the new flag to every white cell at once, instead of waiting for the next
            // OnEnable.
            settingsHUD.CellAnimationsValueChanged += (sender, e) => 
            {
                GameManager.CellAnimationsEnabled = e.Value;
                UpdateUIWhiteSquareCellStateAnimations();
            };

            // Fades the clock rather than snapping it, because the change happens while the player
            // is watching.
            settingsHUD.ShowClockValueChanged += (sender, e) => 
            {
                GameManager.GameTimerEnabled = e.Value;
                SetTimerVisible(e.Value, animated: true);
            };
        }

        /// <summary>
        /// Polls each frame until the settings HUD reports WasDismissed. It then raises
        /// GameAbandoned and starts loading the pack menu scene.
        /// </summary>
        private IEnumerator NavigateToPackMenu(GameplaySettingsHUD visibleHUD)
        {
            yield return new WaitWhile(() => !visibleHUD.WasDismissed);

            HandleGameAbandoned();
            OpenMenu();
        }

        /// <summary>
        /// Coroutine overload used by the Instructions button. It waits for the settings HUD to
        /// close, then calls the bool overload with firstTime false, so dismissing the walkthrough
        /// does not replay the grid scale tween.
        /// </summary>
        private IEnumerator ShowWalkthroughHUD(GameplaySettingsHUD visibleHUD)
        {
            yield return new WaitWhile(() => !visibleHUD.WasDismissed);

            ShowWalkthroughHUD(firstTime: false);
        }

        #region VignetteInterstitial Use Case

        private void ShowVignetteHUD(Action animationCompletedAction)
        {
            // Keeps a reference so HideVignetteHUD can dismiss the HUD later. Calling this again
            // replaces the reference without dismissing the earlier HUD.
            vignetteHUD = HUDHelper_New.ShowVignetteHUD(UIRoot.gameObject, VignetteHUDPrefab);

            vignetteHUD.AnimationCompleted += (sender, e) =>
            {
                animationCompletedAction.InvokeSafely();
            };
        }

        private void HideVignetteHUD()
        {
            // Does nothing when no vignette is showing. The reference is cleared so a second hide
            // is also a no-op.
            if (vignetteHUD != null)
            {
                vignetteHUD.Dismiss();

                vignetteHUD = null;
            }
        }

        #endregion

        #endregion

        #region Overrides from MonoBehaviour

        /// <summary>
        /// The back button only closes the assistance container. DismissAssistanceContainer ignores
        /// the request while a fade is in progress.
        /// </summary>
        public override void OnBackButtonPressed()
        {
            DismissAssistanceContainer();
        }

        /// <summary>
        /// While the congratulations presenter exists, Menu behaves like its Menu button. Otherwise
        /// settings open, unless the walkthrough is on screen.
        /// </summary>
        public override void OnMenuButtonPressed()
        {
            if (puzzleCompletedPresenter != null)
            {
                HandlePuzzleCompletedBtMenuClicked();
            }
            else if (!walkthroughVisible)
            {
                DismissAssistanceContainer();
                ShowSettingsHUD();
            }
        }

        /// <summary>
        /// InitUIFromController must run first. It creates GameplayController and trims the cell
        /// arrays that SetupIntroContainer, the appearance setup and OnEnable all rely on.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            InitUIFromController();

            SetupIntroContainer();
            // Passing false skips the per-cell redraw, because the cells are not bound to game
            // cells yet. SetupPuzzleGrid calls Init on them later.
            SetupGameplayAppearance(changed: false);
        }

        protected override void Start()
        {
            base.Start();

            StartCoroutine(PerformStart());
        }

        /// <summary>
        /// Each subscription here is undone in OnDisable. Handlers added twice would run twice per
        /// event, so the two methods must stay paired.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            foreach (var uiCell in UIWhiteSquareCells)
            {
                uiCell.Tapped += HandleUIWhiteSquareCellTapped;
            }

            UpdateUIWhiteSquareCellStateAnimations();

            UIBigAcrossClue.Tapped += HandleBigClueTapped;
            UIBigDownClue.Tapped += HandleBigClueTapped;

            GameplayController.MainOrientationChanged += HandleMainOrientationChanged;
            GameplayController.CluesChanged += HandleCluesChanged;

            GameplayController.GameFilledIncorrectly += HandleGameFilledIncorrectly;

            GameplayController.GameStarted += HandleGameStarted;

            GameplayController.EntryCompleted += HandleEntryCompleted;
            // The baseline is taken before subscribing to the count changes, so the first change
            // is compared against the count the controller starts with.
            lastCompletedEntriesCount = GameplayController.CompletedEntriesCount;
            GameplayController.CompletedEntriesCountChanged += HandleCompletedEntriesCountChanged;
            GameplayController.IncorrectCellCountChanged += HandleIncorrectCellCountChanged;

            GameplayController.LetterSetDenied += HandleLetterSetDenied;

            CrosswordContextBase.AppLifecycleManager.AppPaused += HandleAppPaused;
        }
        
        /// <summary>
        /// Unsubscribes first, then closes, disposes and clears the controller, and then disposes
        /// both big clues. After this, GameplayController is null until a new scene instance runs
        /// Awake.
        /// </summary>
        protected override void OnDisable()
        {
            // Unsubscriptions

            foreach (var uiCell in UIWhiteSquareCells)
            {
                uiCell.Tapped -= HandleUIWhiteSquareCellTapped;
            }

            UIBigAcrossClue.Tapped -= HandleBigClueTapped;
            UIBigDownClue.Tapped -= HandleBigClueTapped;

            GameplayController.MainOrientationChanged -= HandleMainOrientationChanged;
            GameplayController.CluesChanged -= HandleCluesChanged;

            GameplayController.GameStarted -= HandleGameStarted;

            GameplayController.GameFilledIncorrectly -= HandleGameFilledIncorrectly;

            GameplayController.EntryCompleted -= HandleEntryCompleted;
            GameplayController.CompletedEntriesCountChanged -= HandleCompletedEntriesCountChanged;
            GameplayController.IncorrectCellCountChanged -= HandleIncorrectCellCountChanged;

            GameplayController.LetterSetDenied -= HandleLetterSetDenied;

            CrosswordContextBase.AppLifecycleManager.AppPaused -= HandleAppPaused;

            // Calls for the controller.

            GameplayController.HandleGameClosed();
            GameplayController.Dispose();
            GameplayController = null;

            // Release memory.

            UIBigAcrossClue.Dispose();
            UIBigDownClue.Dispose();

            base.OnDisable();
        }

        #endregion

        /// <summary>
        /// Logs completion to the analytics use cases before showing the congratulations UI, and
        /// finishes only when PerformGameCompletedUIActions does.
        /// </summary>
        public IEnumerator HandleGameCompleted()
        {
            // Analytics.

            gameplayAnalyticsUseCase.LogPuzzleCompleted(CurrentPuzzleInfo);
            userAnalyticsUseCase.NotifyPuzzleCompleted();
            Analytics.LogScreen("Congratulations");

            yield return PerformGameCompletedUIActions();
        }

        public void HandleMainEntryChanged()
        {
            AnimateClueChangeIfAllowed();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Yields WaitForEndOfFrame between setup stages, so the keyboard, grid and clues are built
        /// over separate frames. The controller is started only after all of them exist.
        /// </summary>
        private IEnumerator PerformStart()
        {
            Analytics.LogScreen("Gameplay");

            // Release all unused UI puzzle cells.

            ReleaseUnusedCells();

            yield return new WaitForEndOfFrame();

            // Setup keyboard.

            SetupKeyboardGrid();

            yield return new WaitForEndOfFrame();

            // Setup puzzle cells.

            yield return SetupPuzzleGrid();

            yield return new WaitForEndOfFrame();

            // Setup UI clues.

            SetupCluesAndButtons();

            yield return new WaitForEndOfFrame();

            // Calls to the controller.

            GameplayController.Start();

            // Update clues headers.

            UpdateCluesHeaders();

            // Update assistance container options.

            if (CurrentGameIsPlayable)
            {
                UpdateAssistanceContainerOptions();
            }

            // Update clock visibility.

            var showClock = GameManager.GameTimerEnabled || !GameManager.CurrentGame.Playable;
            // Called without animation, so the clock simply appears or disappears as the scene
            // opens.
            SetTimerVisible(showClock);

            // Update UI task.

            StartCoroutine(RunUpdateTasks(0.1f));

            yield return new WaitForEndOfFrame();

            // Show initial stuff.

            var introDuration = HandleUIInitialized();

            // The intro animation lasts introDuration seconds, currently 0.5. The walkthrough
            // check runs when the intro ends, and the intro container is destroyed one second
            // after that, at 1.5.
            PerformAction(ShowInitialWalkthroughIfNeeded, introDuration);

            PerformAction(ReleaseIntroContainer, introDuration + 1);
        }

        /// <summary>
        /// Shows the puzzle title, wrapped in quotes, on the intro screen before anything else
        /// loads.
        /// </summary>
        private void SetupIntroContainer()
        {
            var puzzleTitle = CurrentPuzzleInfo.CurrentGame.PuzzleMetadata.Title;

            IntroLbPuzzleTitle.text = MakeLoadingPuzzleMessage(puzzleTitle);
        }

        private float HandleUIInitialized()
        {
            return PerformIntroContainerAnimation();
        }

        #region Intro Animation

        /// <summary>
        /// Picks one of three exit animations with equal chance: scale down, split left and right,
        /// or two vertical slides. The fixed 0.5 it returns must match the tweens' length, because
        /// PerformStart schedules later steps from it.
        /// </summary>
        private float PerformIntroContainerAnimation()
        {
            var index = Random.Next(3);

            IntroTweenFadeOutTitle.PlayForward();

            if (index == 0)
            {
                IntroTweenScaleDown.PlayForward();
            }
            else if (index == 1)
            {
                IntroTweenMoveLeft.PlayForward();
                IntroTweenMoveRight.PlayForward();
            }
            else
            {
                // If vertical animation chosen, define extra offset and direction.
                IntroTweenMoveVertical1.to = new Vector3(0, RandomYOffset(Random));
                // Each vertical half gets its own random direction, so the two halves may leave
                // the same way or opposite ways.
                IntroTweenMoveVertical2.to = new Vector3(0, RandomYOffset(Random));

                IntroTweenMoveVertical1.PlayForward();
                IntroTweenMoveVertical2.PlayForward();
            }

            return 0.5f;
        }

        private void ReleaseIntroContainer()
        {
            NGUITools.Destroy(IntroContainer.gameObject);
        }

        /// <summary>
        /// Returns -2200 or 2200 with equal chance, an offset that moves a half fully off screen
        /// vertically.
        /// </summary>
        private float RandomYOffset(System.Random r)
        {
            var swipeUp = r.Next(2);
            if (swipeUp == 0)
            {
                return -2200;
            }
            else
            {
                return 2200;
            }
        }

        #endregion
        #region UI Tasks

        /// <summary>
        /// Refreshes the clock every intervalSec seconds and never exits on its own. Unity stops it
        /// together with the object that started it.
        /// </summary>
        private IEnumerator RunUpdateTasks(float intervalSec)
        {
            while (true)
            {
                UpdateTimeLabel();

                yield return new WaitForSeconds(intervalSec);
            }
        }

        #endregion

        #region Events

        #region UI events

        private void HandleUIWhiteSquareCellTapped(object sender, EventArgs e)
        {
            // The sender must be a UIWhiteSquareCell, which holds the row and column that the
            // controller needs.
            var uiWhiteSquareCell = sender as UIWhiteSquareCell;

            GameplayController.SelectCell(uiWhiteSquareCell.Row, uiWhiteSquareCell.Column);

            HandleGameActionPerformed(GameAction.CellTouched);
        }

        private void HandleUIClueTapped(object sender, EventArgs e)
        {
            var uiClue = sender as UIClue;

            GameplayController.SelectClue(uiClue.GameClue);
        }

        /// <summary>
        /// Tapping either big clue switches between across and down, rather than selecting that
        /// clue's entry.
        /// </summary>
        private void HandleBigClueTapped(object sender, EventArgs e)
        {
            GameplayController.ToggleOrientation();

            HandleGameActionPerformed(GameAction.ClueTouched);
        }

        #endregion

        #region Controller events

        /// <summary>
        /// Maps the main and secondary clues onto the across and down panels by their orientation.
        /// A panel whose orientation is missing gets null.
        /// </summary>
        private void HandleCluesChanged(object sender, CluesChangedEventArgs e)
        {
            Controller.API.Clue.IGameClue acrossClue = null;
            Controller.API.Clue.IGameClue downClue = null;

            if (e.MainClue != null)
            {
                if (e.MainClue.Orientation == Model.Entities.API.EntryOrientation.Across)
                {
                    acrossClue = e.MainClue;
                }
                else
                {
                    downClue = e.MainClue;
                }
            }

            // The secondary clue is applied after the main one, so it wins if both have the same
            // orientation.
            if (e.SecondaryClue != null)
            {
                if (e.SecondaryClue.Orientation == Model.Entities.API.EntryOrientation.Across)
                {
                    acrossClue = e.SecondaryClue;
                }
                else
                {
                    downClue = e.SecondaryClue;
                }
            }

            UIBigAcrossClue.GameClue = acrossClue;
            UIBigDownClue.GameClue = downClue;
        }

        private void HandleGameStarted(object sender, EventArgs e)
        {
            gameplayAnalyticsUseCase.LogPuzzleStarted(CurrentPuzzleInfo);
        }

        private void HandleGameFilledIncorrectly(object sender, PuzzleFilledIncorrectlyEventArgs e)
        {
            puzzleFilledIncorrectlyUseCase.NotifyPuzzleFilledIncorrectly(e.State);
        }

        private void HandleGameAbandoned()
        {
            OnGameAbandoned(EventArgs.Empty);
        }

        /// <summary>
        /// For game actions that we want to track (and maybe control) from the UI perspective.
        /// </summary>
        /// <param name="action"></param>
        private void HandleGameActionPerformed(GameAction action)
        {
            // Only keyboard presses leave a trace here. Other actions pass through without effect.
            if (action == GameAction.KeyboardButtonTouched)
            {
                lastKeyboardTouchDateTicks = CurrentDateTicks;
            }
        }

        private void HandleEntryCompleted(object sender, EventArgs e)
        {
            CrosswordContextBase.AudioManager.PlayWordMatch();
        }

        private void HandleMainOrientationChanged(object sender, EventArgs e)
        {
            UpdateCluesHeaders();
        }

        private void HandleKeyboardButtonTouched()
        {
            HandleGameActionPerformed(GameAction.KeyboardButtonTouched);
        }

        private void HandleAppPaused(object sender, EventArgs e)
        {
            GameplayController.HandleGamePaused();
        }

        private int lastCompletedEntriesCount;

        /// <summary>
        /// Turns the controller's count change into an EntryCompleted event. For example, going
        /// from 5 to 6 raises it, while going from 6 to 4 only updates the baseline.
        /// </summary>
        private void HandleCompletedEntriesCountChanged(object sender, EventArgs e)
        {
            // Only a count that grows means an entry was completed; a word broken or cleared
            // lowers it and raises nothing.
            var entryCompleted = GameplayController.CompletedEntriesCount > lastCompletedEntriesCount;
            lastCompletedEntriesCount = GameplayController.CompletedEntriesCount;
            if (!entryCompleted)
            {
                return;
            }

            // allEntriesCompleted is true when the new count equals EntriesCount. For example, 40
            // of 40 gives true and 39 of 40 gives false.
            var allEntriesCompleted = GameplayController.CompletedEntriesCount == GameplayController.EntriesCount;

            OnEntryCompleted(new EntryCompletedEventArgs(allEntriesCompleted));
        }

        private void HandleLetterSetDenied(object sender, EventArgs e)
        {
            AudioManager.PlayLetterSetDenied();
        }

        protected virtual void OnEntryCompleted(EntryCompletedEventArgs e)
        {
            var handler = EntryCompleted;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnGameAbandoned(EventArgs e)
        {
            var handler = GameAbandoned;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnCongratulationsHUDShown(CongratulationsHUDEventArgs e)
        {
            var handler = CongratulationsHUDShown;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnCongratulationsHUDDismissed(CongratulationsHUDEventArgs e)
        {
            var handler = CongratulationsHUDDismissed;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnCongratulationsHUDMinimized(CongratulationsHUDEventArgs e)
        {
            var handler = CongratulationsHUDMinimized;
            if (handler != null) handler(this, e);
        }

        #endregion

        #endregion

        #region View update

        private void UpdateTimeLabel()
        {
            // The label is rewritten only when the controller's time has increased. Paused or
            // unchanged ticks skip the string formatting.
            if (!totalMilliseconds.HasValue || GameplayController.TotalMilliseconds > totalMilliseconds)
            {
                totalMilliseconds = GameplayController.TotalMilliseconds;
                var timeSpan = TimeSpan.FromMilliseconds(GameplayController.TotalMilliseconds);

                // Hours are left unpadded, while minutes and seconds use two digits. For example,
                // 3,725,000 ms gives 1:02:05, with the seconds wrapped in an inline NGUI color
                // tag.
                LbTime.text = string.Format("{0}:{1}:[ffffffAA]{2}", timeSpan.Hours.ToString(), timeSpan.Minutes.ToString("D2"), timeSpan.Seconds.ToString("D2"));
            }
        }

        private void UpdateCluesHeaders()
        {
            // Exactly one of the two big clues is flagged as main: across when the main
            // orientation is Across, otherwise down.
            var mainOrientation = GameplayController.MainOrientation;

            var acrossMain = mainOrientation == Model.Entities.API.EntryOrientation.Across;

            UIBigAcrossClue.Main = acrossMain;
            UIBigDownClue.Main = !acrossMain;
        }

        private IEnumerator PerformGameCompletedUIActions()
        {
            // Always dismiss assistance container (if needed) when the game is completed.
            DismissAssistanceContainer();

            StartCoroutine(PlayCongratulationsSound(0.9f));

            // Hides the clock instantly by setting its alpha. _timerVisible is not changed.
            TimerContainer.alpha = 0;

            yield return ShowPuzzleCompletedPresenter(CurrentPuzzleInfo);
        }

        /// <summary>
        /// Wires the presenter's buttons, shows it and waits until it reports WasShown. Only then
        /// do the rating and cross-promotion use cases start and CongratulationsHUDShown fire.
        /// </summary>
        private IEnumerator ShowPuzzleCompletedPresenter(PuzzleGameplayInfo gameInfo)
        {
            ReleasePuzzleCompletedPresenter();

            // The presenter is a component fetched from a scene object, not an instance created
            // here. Every completion therefore reuses the same presenter.
            puzzleCompletedPresenter = PuzzleCompletedPresenter.GetComponent<UIPuzzleCompletedPresenter>();

            puzzleCompletedPresenter.Dismissed += (sender, e) =>
            {
                HandleCongratulationsHUDDismissed();
                OnCongratulationsHUDDismissed(new CongratulationsHUDEventArgs());
            };

            puzzleCompletedPresenter.BtViewPuzzleClicked += (sender, e) =>
            {
                // Each button's action runs with a 0.25 delay, so the tap feedback can play before
                // the presenter goes away.
                PerformAction(() =>
                {
                    HandleCongratulationsHUDMinimized();
                    OnCongratulationsHUDMinimized(new CongratulationsHUDEventArgs());
                }, 0.25f);
            };

            puzzleCompletedPresenter.BtMenuClicked += (sender, e) =>
            {
                PerformAction(HandlePuzzleCompletedBtMenuClicked, 0.25f);
            };

            puzzleCompletedPresenter.BtNextClicked += (sender, e) =>
            {
                PerformAction(HandlePuzzleCompletedBtNextClicked, 0.25f);
            };

            puzzleCompletedPresenter.BtLikeClicked += (sender, e) =>
            {
                PerformAction(() => LikeButtonHelper.HandleLikeButtonClicked(false), 0.25f);
            };

            var uiLanguage = CrosswordContextBase.UILanguageManager.UILanguage;

            var options = new UIPuzzleCompletedPresenterOptions
            {
                ShowBtNext = ShouldShowBtNextPuzzle(),
                CongratulationsCells = RetrieveCongratulationsCells(uiLanguage),
                UILanguage = uiLanguage,
                ShowBtInvite = false
            };

            puzzleCompletedPresenter.Show(options, gameInfo);

            // Polls each frame until the presenter reports WasShown.
            yield return new WaitWhile(() => !puzzleCompletedPresenter.WasShown);

            HandleCongratulationsHUDShown();
            OnCongratulationsHUDShown(new CongratulationsHUDEventArgs());

            yield return null;
        }

        private void ReleasePuzzleCompletedPresenter()
        {
            if (puzzleCompletedPresenter != null)
            {
                // Dismissing and nulling the presenter lets OnMenuButtonPressed fall back to
                // opening settings.
                puzzleCompletedPresenter.Dismiss();

                puzzleCompletedPresenter = null;
            }
        }

        private void HandlePuzzleCompletedBtMenuClicked()
        {
            ReleasePuzzleCompletedPresenter();

            PerformAction(OpenMenu, 0.1f);
        }

        /// <summary>
        /// Only reachable when NextPuzzle is not null, because ShouldShowBtNextPuzzle hides the
        /// button otherwise.
        /// </summary>
        private void HandlePuzzleCompletedBtNextClicked()
        {
            ReleasePuzzleCompletedPresenter();

            StartCoroutine(OpenPuzzle(GameManager.NextPuzzle, 0.1f));
        }

        private bool ShouldShowBtNextPuzzle()
        {
            return GameManager.NextPuzzle != null;
        }

        private char[] GetCongratulationsLetters(UILanguage uiLanguage)
        {
            // The Portuguese UI uses its own letter set. Every other language falls back to the
            // default one.
            if (uiLanguage == UILanguage.Portuguese)
            {
                return "PARBENS".ToCharArray();
            }

            return "CONGRATULIS".ToCharArray();
        }

        /// <summary>
        /// Builds one list per congratulations letter, keyed by that letter as a string. Letters
        /// with no matching cell keep an empty list. For example, every cell holding 'A' lands in
        /// the "A" list. A repeated letter would simply reuse the same key.
        /// </summary>
        private IDictionary<string, IList<UIWhiteSquareCell>> RetrieveCongratulationsCells(UILanguage uiLanguage)
        {
            var letters = GetCongratulationsLetters(uiLanguage);

            var cellsByLetter = new Dictionary<string, IList<UIWhiteSquareCell>>();
            foreach (var letter in letters)
            {
                cellsByLetter[letter.ToString()] = new List<UIWhiteSquareCell>();
            }

            foreach (var uiCell in UIWhiteSquareCells)
            {
                var cellLetter = uiCell.GameWhiteSquareCell.Letter;
                if (letters.Contains(cellLetter))
                {
                    cellsByLetter[cellLetter.ToString()].Add(uiCell);
                }
            }

            return cellsByLetter;
        }

        private IEnumerator PlayCongratulationsSound(float delay)
        {
            yield return new WaitForSeconds(delay);

            AudioManager.PlayCongratulations(true);
        }

        /// <summary>
        /// The flag is set as soon as the walkthrough is scheduled, before the 0.15 delay passes.
        /// Even if the HUD never opens, it will not be offered as a first-time walkthrough again.
        /// </summary>
        private void ShowInitialWalkthroughIfNeeded()
        {
            var firstTime = !WalkthroughShown;
            if (firstTime)
            {
                PerformAction(() => ShowWalkthroughHUD(firstTime: firstTime), 0.15f);

                WalkthroughShown = true;
            }
        }

        #region Setup 

        private void UpdateUIWhiteSquareCellStateAnimations()
        {
            // Reads the current setting once and copies it to every white cell.
            var stateAnimationEnabled = GameManager.CellAnimationsEnabled;
            foreach (var uiCell in UIWhiteSquareCells)
            {
                uiCell.StateAnimationEnabled = stateAnimationEnabled;
            }
        }


        private void SetupGameplayAppearance(bool changed)
        {
            var gameplayAppearance = gameplayAppearanceUseCase.UserPreferredGameplayAppearance;
            // Only the Classic choice selects the Classic styles. Any other preference selects
            // Modern.
            if (gameplayAppearance == gameplayAppearanceUseCase.Classic)
            {
                UIGameplayAppearance.Current = UIGameplayAppearance.Classic;
                UIWhiteSquareCellAppearance.Current = UIWhiteSquareCellAppearance.Classic;
            }
            else
            {
                UIGameplayAppearance.Current = UIGameplayAppearance.Modern;
                UIWhiteSquareCellAppearance.Current = UIWhiteSquareCellAppearance.Modern;
            }

            // The new styles take effect on existing cells only after UpdateState. Before the
            // cells are bound, as in Awake, the redraw is skipped.
            if (changed)
            {
                foreach (var uiCell in UIWhiteSquareCells)
                {
                    uiCell.UpdateState();
                }

                UIBigAcrossClue.UpdateState();
                UIBigDownClue.UpdateState();
            }
        }

        #endregion

        #region Scene Navigation

        private AsyncOperation LoadPuzzleListLevelAsync()
        {
            return SceneManager.OpenSceneAsync(CrosswordScene.PackMenu, false);
        }

        private AsyncOperation LoadGameplayLevelAsync()
        {
            return SceneManager.OpenSceneAsync(CrosswordScene.Gameplay, false);
        }

        private void OpenMenu()
        {
            LoadPuzzleListLevelAsync();
        }

        /// <summary>
        /// Notifies GameManager and shows a loading HUD for at least 1.2 s. The next scene then
        /// loads with activation held back. The HUD is dismissed when loading reaches 0.9, and the
        /// scene is activated only after the HUD has finished closing.
        /// </summary>
        private IEnumerator OpenPuzzle(ICrosswordPuzzleMetadata puzzleMetadata, float delay)
        {
            yield return new WaitForSeconds(delay);

            GameManager.NotifyWillPlayPuzzle(puzzleMetadata);

            var title = Localization.Get("Loading", true);
            var message = MakeLoadingPuzzleMessage(puzzleMetadata.Title);

            var loadHUD = CrosswordHUDHelper.ShowLoadPuzzleFullscreenHUD(UIRoot.gameObject, LoadPuzzleFullscreenHUDPrefab, title, message);

            yield return new WaitForSeconds(1.2f);

            var gameplayLoadOp = LoadGameplayLevelAsync();
            gameplayLoadOp.allowSceneActivation = false;

            // With allowSceneActivation false, Unity holds progress at 0.9 until activation is
            // allowed, so 0.9 marks "loaded, waiting to activate".
            yield return new WaitWhile(() => gameplayLoadOp.progress < 0.9f);

            loadHUD.Dismiss();

            yield return new WaitWhile(() => !loadHUD.WasDismissed);

            gameplayLoadOp.allowSceneActivation = true;
        }

        /// <summary>
        /// Wraps the title in double quotes. For example, Pack 1 becomes "Pack 1" with the quote
        /// marks included.
        /// </summary>
        public static string MakeLoadingPuzzleMessage(string puzzleTitle)
        {
            return string.Format("\"{0}\"", puzzleTitle);
        }

        #endregion

        #endregion

        #endregion

        #region UI additions

        #region GameObject references

        public UIPanel IntroContainer;
        public UILabel IntroLbPuzzleTitle;
        public TweenAlpha IntroTweenFadeOutTitle;
        public TweenScale IntroTweenScaleDown;
        public TweenPosition IntroTweenMoveLeft;
        public TweenPosition IntroTweenMoveRight;
        public TweenPosition IntroTweenMoveVertical1;
        public TweenPosition IntroTweenMoveVertical2;

        public UIGameplayAppearance UIGameplayAppearance;
        public UIWhiteSquareCellAppearance UIWhiteSquareCellAppearance;

        public UIWidget UIGridContainer;
        public UIWidget UIGridArea;
        public UIGrid UIGrid;

        public UIGrid GridKeyboard_Q_P;

        public UIGrid GridKeyboard_A_L;

        public UIGrid GridKeyboard_Z_M;

        public UIWidget BtKeyMenu;
        public UIWidget BtKeyDelete;

        public UIWidget KeyboardContainer;

        public UIWidget CluesContainer;

        public UIWidget ControlButtonsContainer;

        public UIShadedSquareCell[] UIShadedSquareCells;

        /// <summary>
        /// Filled from the prefab, then trimmed in InitUIFromController to exactly the puzzle's
        /// white cell count. SetupPuzzleGrid then uses the cells in grid order.
        /// </summary>
        public UIWhiteSquareCell[] UIWhiteSquareCells;

        /// <summary>
        /// Holds the prefab cells this puzzle does not need, from Awake until ReleaseUnusedCells
        /// destroys them and sets the field to null.
        /// </summary>
        private UIShadedSquareCell[] UnusedUIShadedSquareCells;
        private UIWhiteSquareCell[] UnusedUIWhiteSquareCells;

        #endregion

        #region UI HUDs

        private VignetteHUD vignetteHUD = null;
        /// <summary>
        /// Non-null only while the congratulations presenter is up. OnMenuButtonPressed uses that
        /// to decide what the Menu button does.
        /// </summary>
        private  UIPuzzleCompletedPresenter puzzleCompletedPresenter = null;

        public GameObject WalkthroughHUDPrefab;

        public UIWidget IconLookup;
        public UIWidget IconAssistance;
        public UIWidget IconSettings;
        public UISprite IconClueAcross;
        public UISprite IconClueDown;

        public TweenScale PuzzleGridTweenScale;

        /// <summary>
        /// True from the walkthrough's Shown event until its Dismissed event. Meanwhile Menu does
        /// not open settings.
        /// </summary>
        private bool walkthroughVisible;

        public GameObject LookUpAdPrefaceHUDPrefab;
        public GameObject VignetteHUDPrefab;
        public GameObject LoadPuzzleFullscreenHUDPrefab;
        public GameObject SettingsHUDPrefab;
        public GameObject SettingsReadonlyHUDPrefab;

        public UIWidget BtSettings;

        public GameObject PuzzleCompletedPresenter;
        #endregion

        #endregion

        #region Controller Access

        /// <summary>
        /// Set once in InitUIFromController and set to null in OnDisable. Every handler that uses
        /// it assumes the scene is enabled.
        /// </summary>
        protected IGameplayController GameplayController { get; private set; }
        protected bool CurrentGameIsPlayable { get; private set; }

        /// <summary>
        /// Builds a new snapshot on every read, so its time and score are whatever the controller
        /// reports at that moment.
        /// </summary>
        private PuzzleGameplayInfo CurrentPuzzleInfo
        {
            get
            {
                var puzzleMetadata = GameManager.CurrentGame.PuzzleMetadata;

                return new PuzzleGameplayInfo
                {
                    CurrentPack = GameManager.CurrentPack,
                    CurrentGame = GameManager.CurrentGame,
                    TotalTimeMs = GameplayController.TotalMilliseconds,
                    Score = GameplayController.Score,
                    Title = puzzleMetadata.Title,
                    Author = string.IsNullOrEmpty(puzzleMetadata.Author) ? GameManager.CurrentPack.Title : puzzleMetadata.Author
                };
            }
        }

        #endregion

        #region Inits / Setup

        private void InitUIFromController()
        {
            // Playability is captured once here. Both the controller type and later UI choices,
            // such as the hidden control buttons and the read-only settings, follow from it.
            CurrentGameIsPlayable = GameManager.CurrentGame.Playable;
            if (CurrentGameIsPlayable)
            {
                GameplayController = new GameplayController(GameManager, this);
            }
            else
            {
                GameplayController = new GameplayControllerReadonly(GameManager, this);
            }

            var wsCellsCount = GameplayController.GamePuzzle.WhiteSquareCellCount;
            var ssCellsCount = GameplayController.GamePuzzle.ShadedSquareCellCount;
            
            // For example, with 300 prefab white cells and a puzzle of 180, the first 180 are kept
            // and the other 120 go to the unused array. With fewer prefab cells than needed, the
            // result is zero or negative, nothing is trimmed and the unused array stays null.
            var numberOfUnusedWSCells = UIWhiteSquareCells.Length - wsCellsCount;
            if (numberOfUnusedWSCells > 0)
            {
                var usedWSCells = new UIWhiteSquareCell[wsCellsCount];
                Array.Copy(UIWhiteSquareCells, usedWSCells, wsCellsCount);

                UnusedUIWhiteSquareCells = new UIWhiteSquareCell[numberOfUnusedWSCells];
                Array.Copy(UIWhiteSquareCells, wsCellsCount, UnusedUIWhiteSquareCells, 0, numberOfUnusedWSCells);

                UIWhiteSquareCells = usedWSCells;
            }

            var numberOfUnusedSSCells = UIShadedSquareCells.Length - ssCellsCount;
            if (numberOfUnusedSSCells > 0)
            {
                var usedSSCells = new UIShadedSquareCell[ssCellsCount];
                Array.Copy(UIShadedSquareCells, usedSSCells, ssCellsCount);

                UnusedUIShadedSquareCells = new UIShadedSquareCell[numberOfUnusedSSCells];
                Array.Copy(UIShadedSquareCells, ssCellsCount, UnusedUIShadedSquareCells, 0, numberOfUnusedSSCells);

                UIShadedSquareCells = usedSSCells;
            }
        }

        /// <summary>
        /// Sizes the three keyboard rows from the container width and the Q_P row's key count. It
        /// then shows the rows and places the Menu and Delete keys an offset away based on the
        /// letter width.
        /// </summary>
        private void SetupKeyboardGrid()
        {
            #region Button Sprite Width and Height

            // Get all sprites.

            List<UISprite> spritesQP = GridKeyboard_Q_P.GetChildList().Select(t => t.GetComponent<UISprite>()).ToList();
            List<UISprite> spritesAL = GridKeyboard_A_L.GetChildList().Select(t => t.GetComponent<UISprite>()).ToList();
            List<UISprite> spritesZM = GridKeyboard_Z_M.GetChildList().Select(t => t.GetComponent<UISprite>()).ToList();

            var allSprites = new List<UISprite>();
            allSprites.AddRange(spritesQP);
            allSprites.AddRange(spritesAL);
            allSprites.AddRange(spritesZM);

            // Get common container and letter sprite width.
            // Container is the sprite that defines the touchable area.
            // Letter is the sprite that has the same width except the spaces on the sides.

            int containerWidth = KeyboardContainer.width;

            // All keyboard lines have the same cell width, so we can use only the Q_P line to perform calculations.
            var cellWidth = containerWidth / spritesQP.Count();

            // Empirical observation of how wide should be the letter sprite.
            var scalingFactorForTheLetterSprite = 0.20;
            var spacingCorrectDivisor = 0.5;
            // The width is an integer division, then reduced by 10 percent. For example, a
            // 1080-wide container with 10 keys gives 108 per cell, and (int)(108 - 10.8) gives 97.
            var letterWidth = (int)(cellWidth - scalingFactorForTheLetterSprite * spacingCorrectDivisor * cellWidth);

            // Special case per line, because they have a different sprite to use height as a reference.
            var spriteHeightLine1 = allSprites[0].height;

            // Update rows cell width.

            GridKeyboard_Q_P.cellWidth = cellWidth;
            GridKeyboard_A_L.cellWidth = cellWidth;
            GridKeyboard_Z_M.cellWidth = cellWidth;

            // Setup cells for all rows.

            var containerSize = new Vector3(letterWidth, spriteHeightLine1);

            foreach (var sprite in allSprites)
            {
                sprite.width = letterWidth;

                var boxCollider = sprite.gameObject.GetComponent<BoxCollider>();
                // Every key's collider uses the new letter width and the height of the Q_P row's
                // first sprite, so all rows get identical touch areas.
                boxCollider.size = containerSize;
            }

            // Make the keyboard grids visible.

            GridKeyboard_Q_P.gameObject.SetActive(true);
            GridKeyboard_A_L.gameObject.SetActive(true);
            GridKeyboard_Z_M.gameObject.SetActive(true);

            #endregion

            #region Control Buttons Width

            // Calculate the offset for the control buttons based on the width of the letter cell.

            var widgetOffset = (int)(letterWidth * 1.3f);
            // For example, letter width 97 gives (int)126.1, which is 126. A letter width of 120
            // gives 156, which the limit caps at 150.
            widgetOffset = Math.Min(widgetOffset, 150);    // Clamping this to match how it would look like on the neutral area.

            BtKeyMenu.rightAnchor.absolute = widgetOffset;
            BtKeyDelete.leftAnchor.absolute = -widgetOffset;

            // Make the keyboard control buttons visible.

            BtKeyMenu.gameObject.SetActive(true);
            BtKeyDelete.gameObject.SetActive(true);

            #endregion

        }

        /// <summary>
        /// Fits a square grid to the smaller side of the grid area. It binds each game cell, in
        /// row-major order, to the next unused UI white or shaded cell. The work yields every
        /// fourth cell, so it spreads over several frames.
        /// </summary>
        private IEnumerator SetupPuzzleGrid()
        {
            #region Get puzzle info

            var gameCells = GameplayController.GamePuzzle.Cells;
            var numRows = gameCells.GetLength(0);
            var numCols = gameCells.GetLength(1);

            #endregion

            #region Puzzle size

            var containerSize = 0;

            // Calc the size. (fit width or height)

            if (UIGridArea.width > UIGridArea.height)
            {
                containerSize = UIGridArea.height;
            }
            else
            {
                containerSize = UIGridArea.width;
            }

            // Set the grid size.

            UIGridContainer.width = UIGridContainer.height = containerSize;

            // This value states how many UIGridCells per line and per column there is to fill the puzzle area.

            UIGrid.maxPerLine = numCols;

            // Define the cell layout.

            float cellSize = containerSize / UIGrid.maxPerLine;
            // Only the column count sets the cell size, and the division is between integers. For
            // example, a 700-wide container with 15 columns gives 46, and the remainder is
            // dropped.
            UIGrid.cellWidth = cellSize;
            UIGrid.cellHeight = cellSize;

            var cellContentsContainerSize = new Vector3(cellSize, cellSize, 0);

            #endregion

            #region UIWhiteSquareCell/UIShadedSquareCell layout

            var currentPuzzleSize = GameManager.CurrentPack.Size;

            // The cell layout comes from the pack's size, not from the row and column counts read
            // above.
            var cellLayout = UIWhiteSquareCell.MakeCellLayout(currentPuzzleSize);

            #endregion

            #region UI cells layout

            var wsCellIndex = 0;
            var ssCellIndex = 0;

            var cellCount = 0;

            var count = 0;
            for (var row = 0; row < numRows; row++)
            {
                for (var column = 0; column < numCols; column++)
                {
                    var gameCell = gameCells[row, column];

                    // Wait for 4 cells processing.
                    if (++count % 4 == 0)
                    {
                        // Yields on the 4th, 8th and later cells. A 15 by 15 puzzle of 225 cells
                        // therefore takes 56 yields.
                        yield return null;
                    }

                    // Setup puzzle UI cells for both white and shaded squares.
                    // The instantiated gameCell instance is injected according the position in the loop.

                    var gameWSCell = gameCell as IGameWhiteSquareCell;

                    UIGridCell uiCell;
                    if (gameWSCell != null)
                    {
                        // Takes the white and shaded UI cells from their arrays in order. The
                        // arrays must contain at least as many cells of each kind as the puzzle
                        // needs.
                        uiCell = UIWhiteSquareCells[wsCellIndex++];
                        ((UIWhiteSquareCell) uiCell).Init(
                            row, column, gameWSCell, cellLayout, cellContentsContainerSize);
                    }
                    else
                    {
                        uiCell = UIShadedSquareCells[ssCellIndex++];
                    }

                    // All cells are setup here, no matter if they are UIWhiteSquareCell or UIShadedSquareCell instances.

                    uiCell.gameObject.name = string.Format("UICell_{0}", (cellCount++).ToString("D3"));
                }
            }

            // The grid becomes visible only after every cell is bound and named.
            UIGrid.gameObject.SetActive(true);

            #endregion

            yield return null;
        }

        private void SetupCluesAndButtons()
        {
            CluesContainer.gameObject.SetActive(true);

            // Read-only games hide the control buttons, but both big clues still get set up.
            ControlButtonsContainer.gameObject.SetActive(CurrentGameIsPlayable);

            var gameOptions = GameManager.GameOptions;

            // Setup puzzle UI clues.
            UIBigAcrossClue.Init(gameOptions);
            UIBigDownClue.Init(gameOptions);
        }

        private void ReleaseUnusedCells()
        {
            // If an unused array is null, the lifted comparison with a null length is false, so
            // the loop simply does not run.
            for (int i = 0; i < UnusedUIWhiteSquareCells?.Length; i++)
            {
                NGUITools.Destroy(UnusedUIWhiteSquareCells[i].gameObject);
            }

            for (int i = 0; i < UnusedUIShadedSquareCells?.Length; i++)
            {
                NGUITools.Destroy(UnusedUIShadedSquareCells[i].gameObject);
            }

            UnusedUIWhiteSquareCells = null;
            UnusedUIShadedSquareCells = null;
        }

        private void ShowLookUpAdPrefaceHUD(ILookUpParams lookUpParams, Action shown, Action willHide)
        {
            var hud = CrosswordHUDHelper.ShowLookUpAdPrefaceHUD(UIRoot.gameObject, LookUpAdPrefaceHUDPrefab, lookUpParams);

            // The callbacks run via InvokeSafely, so the lookup use case may pass null for either
            // one.
            hud.Shown += (sender, e) => shown.InvokeSafely();
            hud.WillDismiss += (sender, e) => willHide.InvokeSafely();

            Analytics.LogScreen("LookUpAdPreface");
        }

        public UILabel LbTime;

        public UIWidget TimerContainer;

        public TweenAlpha TimerTweenAlpha;

        /// <summary>
        /// Starts true, so a first call asking for a visible clock returns early and leaves the
        /// alpha untouched.
        /// </summary>
        private bool _timerVisible = true;

        private void SetTimerVisible(bool visible, bool animated = false)
        {
            // Repeating the current state does nothing, even when called with animated set to
            // true.
            if (visible == _timerVisible)
            {
                return;
            }

            _timerVisible = visible;

            if (animated)
            {
                const float duration = 0.5f;

                // Starting the tween from the container's current alpha makes a fade that reverses
                // midway continue smoothly instead of jumping.
                TimerTweenAlpha.from = TimerContainer.alpha;
                TimerTweenAlpha.to = visible ? 1 : 0;
                TimerTweenAlpha.duration = duration;

                TimerTweenAlpha.ResetToBeginning();
                TimerTweenAlpha.PlayForward();
            }
            else
            {
                TimerContainer.alpha = visible ? 1 : 0;
            }
        }

        public UIClue UIBigAcrossClue;

        public UIClue UIBigDownClue;

        #endregion

        #region Walkthrough

        /// <summary>
        /// The walkthrough points at the lookup, assistance and settings icons, and at the clue
        /// icon for the current main orientation. It can open or close the assistance container
        /// through the callbacks given below.
        /// </summary>
        private void ShowWalkthroughHUD(bool firstTime)
        {
            var mainOrientation = GameplayController.MainOrientation;
            var firstOrientationAcross = mainOrientation == Model.Entities.API.EntryOrientation.Across;

            var deps = new WalkthroughHUDDeps
            {
                IconPlaceholderLookup = IconLookup,
                IconPlaceholderAssistance = IconAssistance,
                IconPlaceholderSettings = IconSettings,
                IconPlaceholderClue = firstOrientationAcross ? IconClueAcross : IconClueDown,
                ShowAssistanceContainer = ShowAssistanceContainer,
                HideAssistanceContainer = DismissAssistanceContainer
            };

            var walkthroughHUD = CrosswordHUDHelper.ShowWalkthroughHUD(UIRoot.gameObject, WalkthroughHUDPrefab, deps);

            walkthroughHUD.Shown += (sender, e) =>
            {
                walkthroughVisible = true;

                // The game is paused while the walkthrough is on screen and resumed when it
                // closes.
                GameplayController.SetPaused(true);
            };

            walkthroughHUD.Dismissed += (sender, e) =>
            {
                GameplayController.SetPaused(false);

                if (firstTime)
                {
                    // Only the first-time walkthrough plays the grid's scale tween when it closes.
                    PuzzleGridTweenScale.PlayForward();
                }

                walkthroughVisible = false;
            };
        }

        #endregion

        #region IUseCaseScene implementation

        /// <summary>
        /// Static and stored under walkthroughShownKey, so every instance of the scene shares it.
        /// </summary>
        public static bool WalkthroughShown
        {
            get { return PlayerPrefsHelper.GetBool(walkthroughShownKey); }
            set { PlayerPrefsHelper.SetBool(walkthroughShownKey, value); }
        }

        private long CurrentDateTicks
        {
            // Uses local time, not UTC.
            get { return DateTime.Now.Ticks; }
        }

        /// <summary>
        /// All sub classes must override this method and return the correct LookUpUseCase.
        /// </summary>
        /// <param name="presenter"></param>
        /// <returns></returns>
        protected abstract LookUpUseCase MakeLookUpUseCase(ILookUpUseCaseOutputPort presenter);

        /// <summary>
        /// All sub classes must override this method and return the correct CrossPromotionAdUseCase.
        /// </summary>
        /// <param name="presenter"></param>
        /// <returns></returns>
        protected abstract ICrossPromotionAdUseCaseInputPort MakeCrossPromotionAdUseCase(ICrossPromotionAdUseCaseOutputPort presenter);

        public GameObject CrossPromotionAdGroupPresenter;

        public GameObject AskUserRatingOrFeedbackPresenter;

        private ICrossPromotionAdUseCaseInputPort crossPromotionAdUseCase;

        private LookUpUseCase lookUpUseCase;

        private IGameplayAnalyticsUseCase gameplayAnalyticsUseCase;

        private IVignetteInterstitialUseCase vignetteInterstitialUseCase;

        private IGameClosedInterstitialUseCase gameClosedInterstitialUseCase;

        private PuzzleFilledIncorrectlyUseCase puzzleFilledIncorrectlyUseCase;

        protected IAskUserRatingOrFeedbackUseCase AskUserRatingOrFeedbackUseCase;

        /// <summary>
        /// The use cases are built in dependency order. lookUpUseCase must exist before the
        /// analytics use case, and AskUserRatingOrFeedbackUseCase must exist before the game-closed
        /// interstitial use case, because each is passed into the later constructor.
        /// </summary>
        protected override void MakeUseCases()
        {
            var application = CrosswordContextBase.Application;
            var installation = CrosswordContextBase.CurrentInstallation;
            var appSettingsListener = CrosswordContextBase.AppSettingsListener;
            var gameStatistics = CrosswordContextBase.CrosswordGameStatistics;
            var userProductsManager = GameManager.UserProductsManager;
            var contactInfo = ContactInfoHelper.MakeFeedbackEmailInfo(
                application, installation, gameStatistics, userProductsManager, GameManager.LocalUserManager.CurrentUser);

            var puzzleId = GameManager.CurrentGame.PuzzleMetadata.PuzzleId;

            #region UseCases instances

            lookUpUseCase = MakeLookUpUseCase(this);

            crossPromotionAdUseCase = MakeCrossPromotionAdUseCase(MakeCrossPromotionAdPresenter());

            AskUserRatingOrFeedbackUseCase = new RCAskUserRatingOrFeedbackUseCase(appSettingsListener, gameStatistics, application, contactInfo, Analytics, MakeAskUserRatingOrFeedbackPresenter());

            gameplayAnalyticsUseCase = new GameplayAnalyticsUseCase(puzzleId, Analytics, gameStatistics, this, this, lookUpUseCase);

            vignetteInterstitialUseCase = MakeVignetteInterstitialUseCase();

            gameClosedInterstitialUseCase = MakeGameClosedInterstitialUseCase();

            puzzleFilledIncorrectlyUseCase = new PuzzleFilledIncorrectlyUseCase(GameManager.GameOptions, this);

            #endregion
        }

        /// <summary>
        /// Drops the references only. Events are undone separately through
        /// UnregisterForUseCasesEvents.
        /// </summary>
        protected override void ReleaseUseCases()
        {
            lookUpUseCase = null;

            crossPromotionAdUseCase = null;

            AskUserRatingOrFeedbackUseCase = null;

            gameplayAnalyticsUseCase = null;

            vignetteInterstitialUseCase = null;
            gameClosedInterstitialUseCase = null;
            puzzleFilledIncorrectlyUseCase = null;
        }

        /// <summary>
        /// Registers the use cases in the same order that UnregisterForUseCasesEvents unregisters
        /// them.
        /// </summary>
        protected override void RegisterForUseCasesEvents()
        {
            lookUpUseCase.RegisterForEvents();
            crossPromotionAdUseCase.RegisterForEvents();
            AskUserRatingOrFeedbackUseCase.RegisterForEvents();
            gameplayAnalyticsUseCase.RegisterForEvents();

            vignetteInterstitialUseCase.RegisterForEvents();
            gameClosedInterstitialUseCase.RegisterForEvents();
        }

        protected override void UnregisterForUseCasesEvents()
        {
            lookUpUseCase.UnregisterForEvents();
            crossPromotionAdUseCase.UnregisterForEvents();
            AskUserRatingOrFeedbackUseCase.UnregisterForEvents();
            gameplayAnalyticsUseCase.UnregisterForEvents();

            vignetteInterstitialUseCase.UnregisterForEvents();
            gameClosedInterstitialUseCase.UnregisterForEvents();
        }

        #region CongratulationsHUD

        /// <summary>
        /// WillExecute is read after Start. Cross-promotion starts only when the rating prompt will
        /// not execute, so the two are never started together here.
        /// </summary>
        private void HandleCongratulationsHUDShown()
        {
            // Show CrossPromotionAd if the AskUserRatingOrFeedback won't.

            AskUserRatingOrFeedbackUseCase.Start();

            if (!AskUserRatingOrFeedbackUseCase.WillExecute)
            {
                crossPromotionAdUseCase.Start();
            }
        }

        private void HandleCongratulationsHUDDismissed()
        {
            // Stop both use cases if the puzzle is left.

            AskUserRatingOrFeedbackUseCase.Stop();
            crossPromotionAdUseCase.Stop();
        }

        private void HandleCongratulationsHUDMinimized()
        {
            // Stop both use cases if the puzzle is left.

            AskUserRatingOrFeedbackUseCase.Stop();
            crossPromotionAdUseCase.Stop();
        }

        #endregion

        #region ILookUpUseCase

        /// <summary>
        /// Called by the lookup use case through its output port. It forwards the request to the
        /// HUD helper.
        /// </summary>
        public void ShowLookUpAdPreface(ILookUpParams lookUpParams, Action shown, Action willHide)
        {
            ShowLookUpAdPrefaceHUD(lookUpParams, shown, willHide);
        }

        #endregion

        #region AskUserRatingOrFeedbackUseCase

        /// <summary>
        /// Both presenter factories fetch an existing component from a scene object rather than
        /// creating a presenter.
        /// </summary>
        IAskUserRatingOrFeedbackUseCaseOutputPort MakeAskUserRatingOrFeedbackPresenter()
        {
            return AskUserRatingOrFeedbackPresenter.GetComponent<RCUIAskUserRatingOrFeedbackPresenter>();
        }

        #endregion

        #region CrossPromotionUseCase

        ICrossPromotionAdUseCaseOutputPort MakeCrossPromotionAdPresenter()
        {
            return CrossPromotionAdGroupPresenter.GetComponent<UICrossPromotionAdGroupPresenter>();
        }

        #endregion

        #endregion

        #region VignetteInterstitialUseCase

        protected virtual void OnVignetteAnimationCompleted(EventArgs e)
        {
            var handler = VignetteAnimationCompleted;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// VignetteAnimationCompleted is raised from the HUD's AnimationCompleted event, not when
        /// the vignette is requested.
        /// </summary>
        public void ShowVignette()
        {
            ShowVignetteHUD(() => OnVignetteAnimationCompleted(EventArgs.Empty));
        }

        public void HideVignette()
        {
            HideVignetteHUD();
        }

        #endregion

        #region GameplayAnalyticsUseCase

        protected virtual void OnRevealItemConsumed(RevealItemEventArgs e)
        {
            var handler = RevealItemConsumed;
            if (handler != null) handler(this, e);
        }

        #endregion

        #region GameFilledIncorrectlyUseCase

        /// <summary>
        /// Turns Show Errors on and refreshes the assistance container, so its checkbox and Clear
        /// button match the new state.
        /// </summary>
        public void EnableShowErrorsOption()
        {
            GameplayController.ShowErrors = true;
            UpdateAssistanceContainerOptions();
        }

        public void PresentIncorrectCellsFeedback()
        {
            // Force two toggles of the show errors option.
            GameplayController.ShowErrors = !GameplayController.ShowErrors;
            // After two flips, ShowErrors ends at its starting value. Whatever its setter does
            // runs once for each flip.
            GameplayController.ShowErrors = !GameplayController.ShowErrors;

            foreach (var cell in UIWhiteSquareCells)
            {
                if (cell.GameWhiteSquareCell.CellValueStateManager.ValueState != ValueState.Incorrect)
                {
                    cell.PerformFadeOutAnimation(4);
                }
            }
        }

        /// <summary>
        /// Shows the incorrect-cells HUD. What Yes and No do is decided by the caller's callbacks.
        /// </summary>
        public void AskForIncorrectCellsFeedback(int incorrectCellCount, Action yesAction, Action noAction)
        {
            ShowIncorrectCellsFeedbackHUD(incorrectCellCount, yesAction, noAction);
        }

        #endregion

        #region Use case makers

        /// <summary>
        /// Passes `this` twice, once for each role the scene plays for this use case.
        /// </summary>
        private IVignetteInterstitialUseCase MakeVignetteInterstitialUseCase()
        {
            var appSettingsListener = CrosswordContextBase.AppSettingsListener;
            var appSession = CrosswordContextBase.AppLifecycleManager.Session;

            var gameStatistics = CrosswordContextBase.CrosswordGameStatistics;
            var audioManager = CrosswordContextBase.AudioManager;

            return new VignetteInterstitialUseCase(appSettingsListener, appSession, AdsManager, this, gameStatistics, audioManager, this);
        }

        /// <summary>
        /// Reads AskUserRatingOrFeedbackUseCase from the field, so MakeUseCases must assign that
        /// field before calling this method.
        /// </summary>
        private IGameClosedInterstitialUseCase MakeGameClosedInterstitialUseCase()
        {
            var appSettingsListener = CrosswordContextBase.AppSettingsListener;
            var appSession = CrosswordContextBase.AppLifecycleManager.Session;
            var gameStatistics = CrosswordContextBase.CrosswordGameStatistics;
            var audioManager = CrosswordContextBase.AudioManager;

            return new GameClosedInterstitialUseCase(appSettingsListener, appSession, this, gameStatistics, AdsManager, audioManager, AskUserRatingOrFeedbackUseCase);
        }

        #endregion
        
        #region Use cases

        #region GameplayAppearanceUseCase

        /// <summary>
        /// Forwards to GameManager on each read rather than caching. The settings HUD and
        /// SetupGameplayAppearance therefore always see GameManager's current use case.
        /// </summary>
        private ManageGameplayAppearanceUseCase gameplayAppearanceUseCase
        {
            get { return GameManager.GameplayAppearanceUseCase; }
        }

        #endregion

        #region UserAnalyticsUseCase

        private IUserAnalyticsUseCase userAnalyticsUseCase
        {
            get { return GameManager.UserAnalyticsUseCase; }
        }

        #endregion

        #endregion
    }
}

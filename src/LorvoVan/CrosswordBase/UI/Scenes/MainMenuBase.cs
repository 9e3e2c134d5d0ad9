/*
 * Runs the crossword main menu. It shows a paged grid of pack thumbnails, a pack filter menu with
 * a first-time walkthrough, and the about and feedback HUDs, and it acts as the output port for
 * several use cases. MakeUseCases builds those use cases, with the show-packs one supplied by a
 * subclass. Start tells the show-packs use case the menu opened, and it answers through
 * ShowLoadingPacksHUD, ShowPacks or ShowEmptyPacksMessage, which queue their widget work with
 * PerformActionOnMainThread. Choosing a filter stores it in GameManager, fades the current packs
 * and asks the use case to reload once the menu has hidden. Four flags (enabled, visible,
 * animating, awaiting refresh) decide whether the filter menu may start showing or hiding.
 */
using System.Collections.Generic;

using UnityEngine;

using QuaneLio.Common.Context;
using Brametor.Common.App;
using Brametor.Common.AppStore;
using Brametor.Common.InterApp;
using Brametor.Common.Purchasing.API;
using Brametor.Common.PushNotifications.API;
using Brametor.Common.UI.HUDs.Impl;
using Brametor.Common.Utils;
using Brametor.Common.WebBrowser.Impl;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Model.Filters.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.Purchasing.API.Products;
using LorvoVan.CrosswordBase.Scenes.API;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UI.Appearance;
using LorvoVan.CrosswordBase.UI.Entities.Widgets;
using LorvoVan.CrosswordBase.UI.HUDs;
using LorvoVan.CrosswordBase.UI.Scenes.Base;
using LorvoVan.CrosswordBase.UI.UseCases.API;
using LorvoVan.CrosswordBase.UI.UseCases.PurchasePack.API;
using LorvoVan.CrosswordBase.UI.UseCases.RemoveAds.API;
using LorvoVan.CrosswordBase.UI.UseCases.RestoreProducts.API;
using LorvoVan.CrosswordBase.UI.UseCases.ShowPacks.API;
using LorvoVan.CrosswordBase.UI.UseCases.ToggleNotifications.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.ShowNotificationsReminder.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.ShowDiamondPackShapesAlertUseCase.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.RegisterForNotifications.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.RemoveAds.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.PurchasePack.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.RestoreProducts.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.ShowPacksFilterWalkthrough.Impl;
using LorvoVan.CrosswordBase.UI.Utils;

namespace LorvoVan.CrosswordBase.UI.Scenes
{
    /// <summary>
    /// Abstract base for the main menu scene. A concrete subclass must supply the show-packs use
    /// case and the steps run after each pack set is displayed; everything else is shared.
    /// </summary>
    public abstract class MainMenuBase : 
        CrosswordUseCaseSceneBase,
        IShowPacksUseCaseOutputPort,
        IRemoveAdsUseCaseOutputPort,
        IRestoreProductsUseCaseOutputPort,
        IPurchasePackUseCaseOutputPort,
        UseCases.RegisterForNotifications.Impl.IRegisterForNotificationsUseCaseOutputPort,
        UseCases.ShowPacksFilterWalkthrough.Impl.IShowPacksFilterWalkthroughUseCaseOutputPort,
        IActivityIndicatorOutputPort
    {
        /// <summary>
        /// True only between ShowLoadingCrosswordsHUDIfNeeded and HideLoadingCrosswordsHUDIfNeeded.
        /// Repeated show calls put up a single spinner, and HideSpinnerHUD runs only after this
        /// scene showed it.
        /// </summary>
        private bool loadingCrosswordsHUDShown;
        /// <summary>
        /// The pack set currently spawned under UserPacksPlaceholder, or null when none is shown.
        /// ShowPagedPackSet replaces it wholesale each time packs are shown.
        /// </summary>
        private UIPagedPackSetWidget pagedPackSet;
        
        public UIWidget BtExit;
        public UIWidget BtSettings;
        public UIWidget BtRemoveAds;

        public GameObject AboutHUDPrefab;
        public GameObject UIRatingHUDPrefab;
        public GameObject UIPagedPackSetPrefab;

        /// <summary>
        /// Parent of the spawned pack set, also passed to the pack set's Init.
        /// </summary>
        public UIWidget UserPacksPlaceholder;
        
        /// <summary>
        /// Line's width is the end value of the overlay sweep in PerformPacksRefreshedAnimation.
        /// </summary>
        public UIWidget Line;
        public UIWidget LineOverlay;
        /// <summary>
        /// Width tween that sweeps LineOverlay across Line. Its duration also sets how long
        /// ShowPacks waits before building the new set.
        /// </summary>
        public TweenWidth LineOverlayAnimation;

        public UIDifficultyAppearance DifficultyAppearance;
        
        public GameObject UserPositiveNegativeFeedbackHUDPrefab;
        public GameObject NewPacksAndShapesHUDPrefab;

        protected MainMenuBase()
        {
        }

        /// <summary>
        /// When the filter menu is open the back button only closes it. DismissFilterMenu returns
        /// early while the menu is animating, so a back press during that animation neither closes
        /// the menu nor quits.
        /// </summary>
        public override void OnBackButtonPressed()
        {
            if (isFilterMenuVisible)
            {
                DismissFilterMenu();
            }
            else
            {
                // NOTE: In Unity4.3+ this does nothing inside the Unity Editor
                Application.Quit();
            }
        }

        public override void OnMenuButtonPressed()
        {
            ShowAboutHUD();
        }

        protected override void Awake()
        {
            base.Awake();
            
            // Currently has an empty body.
            SetupButtonsContainer();
        }

        protected override void Start()
        {
            base.Start();
            
            // Logged once per Start under the screen name "MainMenu".
            Analytics.LogScreen("MainMenu");
            
            // The packs are shown by the use case when it is ready
            showPacksUseCase.NotifyMenuOpened();
            
            removeAdsUseCase.Start();
            
            // Runs after NotifyMenuOpened. The filter label and toggles are synced to
            // GameManager's stored filter here, and the menu is enabled.
            InitFilterMenu();
        }

        protected override void OnDisable()
        {
            // While the application is quitting the pack set is not released, so NGUITools.Destroy
            // is not called on it at that point.
            if (!GameContext.IsApplicationQuitting)
            {
                ReleaseCurrentPagedPackSet();
            }
            
            base.OnDisable();
        }
        
        /// <summary>
        /// Collects the thumbnails of every page of the current pack set, not only the page on
        /// screen. It returns a new list, empty when there is no set or the set has no pages, and
        /// skips pages whose Thumbnails is null.
        /// </summary>
        protected IList<UIPackThumbnail> GetVisiblePackThumbnails()
        {
            List<UIPackThumbnail> visiblePackThumbnails = new List<UIPackThumbnail>();
            
            if (pagedPackSet != null && pagedPackSet.Pages != null)
            {
                foreach (UIPackSetWidget packSetWidget in pagedPackSet.Pages)
                {
                    if (packSetWidget.Thumbnails != null)
                    {
                        foreach (var thumbnail in packSetWidget.Thumbnails)
                        {
                            visiblePackThumbnails.Add(thumbnail);
                        }
                    }
                }
            }
            
            return visiblePackThumbnails;
        }

        private bool RemoteLeaderboardAvailable
        {
            get
            {
                return false;
            }
        }

        private void ShowGameCenterErrorHUD()
        {
            ShowOkHUD(string.Empty);
        }

        /// <summary>
        /// Reopens the MainMenu scene. After the easter egg is activated this rebuilds the whole
        /// menu.
        /// </summary>
        private void ReloadScene()
        {
            SceneManager.OpenScene(CrosswordScene.MainMenu); 
        }

        /// <summary>
        /// Only one pack set exists at a time. The old one is released first, which also detaches
        /// its handlers so they are not attached twice. The new one is instantiated from the prefab
        /// as a child of the placeholder, initialised, and only then are its TappedPack and Shown
        /// events subscribed.
        /// </summary>
        private void ShowPagedPackSet(IList<IPackMetadata> packMetadatas)
        {
            ReleaseCurrentPagedPackSet();

            var go = NGUITools.AddChild(UserPacksPlaceholder.gameObject, UIPagedPackSetPrefab);
            pagedPackSet = go.GetComponent<UIPagedPackSetWidget>();
            pagedPackSet.Init(UserPacksPlaceholder, packMetadatas);
            
            pagedPackSet.TappedPack += HandleTappedPack;
            pagedPackSet.Shown += HandlePagedPackSetShown;
        }

        /// <summary>
        /// Detaches both handlers before destroying the GameObject. It then nulls the field, so
        /// GetVisiblePackThumbnails and the fade-out in HandleFilterSelected skip the destroyed
        /// set.
        /// </summary>
        private void ReleaseCurrentPagedPackSet()
        {
            if (pagedPackSet != null)
            {
                pagedPackSet.TappedPack -= HandleTappedPack;
                pagedPackSet.Shown -= HandlePagedPackSetShown;

                NGUITools.Destroy(pagedPackSet.gameObject);
                pagedPackSet = null;
            }
        }
        
        /// <summary>
        /// Does nothing when the pack has no Product, so only paid packs start a purchase.
        /// </summary>
        private void TryPurchasePack(IPackMetadata packMeta)
        {
            if (packMeta.Extra.Product != null)
            {
                purchasePackUseCase.NotifyPurchaseButtonClicked(packMeta, packMeta.Extra.Product);
            }
        }
        
        /// <summary>
        /// Three outcomes, checked in order: diamond alert, purchase of a paid pack, or opening a
        /// free pack. The alert branch calls this method again with the same sender and arguments
        /// once the alert is dismissed and the highlight has finished.
        /// </summary>
        private void HandleTappedPack(object sender, UIUserPackEventArgs e)
        {
            var packMeta = e.PackMetadata;
            // When the diamond alert applies, the flow goes alert, then highlight, then the tap
            // is handled again, now without the alert: a free pack opens, a paid one is offered.
            if (showDiamondPackShapesAlertUseCase.ShouldShowAlert(packMeta))
            {
                // Show alert for "Diamond" pack and shapes
                ShowNewDiamondPackShapesHUD(() =>
                {
                    // Highlight the "Diamond" packs and continue as usual
                    HighlightDiamondPacks(() =>
                    {
                        // Continue as usual
                        HandleTappedPack(sender, e);
                    });
                });               
            }
            else if (packMeta.Extra.Product != null)
            {
                TryPurchasePack(packMeta);
            }
            else
            {
                // Navigate to thegame according to the selected pack
                LogPackSelected(packMeta.PackId);
                // The selection is stored on GameManager before OpenScene switches to the pack
                // menu.
                GameManager.CurrentPack = packMeta;
                SceneManager.OpenScene(CrosswordScene.PackMenu);               
            }
        }

        /// <summary>
        /// Runs each time a newly built pack set reports it is shown. The purchased-pack highlight
        /// waits hudBtDismissDelay (0.25 s) before running.
        /// </summary>
        private void HandlePagedPackSetShown(object sender, System.EventArgs e)
        {
            PerformAction(HighlightLastPurchasedPackIfNeeded, hudBtDismissDelay);
        }

        /// <summary>
        /// Bounces every thumbnail whose PackId equals the last purchased pack's. The field is
        /// cleared afterwards even when no thumbnail matched, for example when the current filter
        /// hides that pack, so each purchase is highlighted at most once.
        /// </summary>
        private void HighlightLastPurchasedPackIfNeeded()
        {
            if (lastPurchasedPack != null)
            {
                IList<UIPackThumbnail> visiblePackThumbnails = GetVisiblePackThumbnails();
                foreach (var thumbnail in visiblePackThumbnails)
                {
                    if (string.Equals(thumbnail.PackMetadata.PackId, lastPurchasedPack.PackId))
                    {
                        thumbnail.Bounce();
                    }
                }

                lastPurchasedPack = null;
            }
        }

        /// <summary>
        /// Shows a spinner with the localized "LoadingCrosswords_BBCODE" text, guarded by
        /// loadingCrosswordsHUDShown so it appears once.
        /// </summary>
        private void ShowLoadingCrosswordsHUDIfNeeded()
        {
            if (!loadingCrosswordsHUDShown)
            {
                loadingCrosswordsHUDShown = true;
                ShowSpinnerHUD(null, Localization.Get("LoadingCrosswords_BBCODE"));
            }
        }

        /// <summary>
        /// Hides the spinner only if ShowLoadingCrosswordsHUDIfNeeded put it up.
        /// </summary>
        private void HideLoadingCrosswordsHUDIfNeeded()
        {
            if (loadingCrosswordsHUDShown)
            {
                loadingCrosswordsHUDShown = false;
                HideSpinnerHUD();
            }
        }
        
        /// <summary>
        /// Bounces the shape corner of each thumbnail whose Shape is exactly "diamond", then waits
        /// before calling onFinished. The wait is the BounceAnimationDuration of the last diamond
        /// thumbnail found, or 0 when there is none. For example, two diamond thumbnails with 0.5 s
        /// bounces give a 0.5 s wait.
        /// </summary>
        private void HighlightDiamondPacks(System.Action onFinished)
        {
            var pauseDuration = 0f;
            IList<UIPackThumbnail> visibleThumbnails = GetVisiblePackThumbnails();
            foreach (var thumbnail in visibleThumbnails)
            {
                if (string.Equals(thumbnail.PackMetadata.Shape, "diamond"))
                {
                    pauseDuration = thumbnail.BounceAnimationDuration;
                    thumbnail.BounceShapeCorner();
                }
            }
            
            PerformAction(onFinished, pauseDuration);
        }

        private void SetupButtonsContainer()
        {
        }

        /// <summary>
        /// Gives the overlay a random difficulty colour and full opacity. It then restarts the
        /// width tween from 0 to Line.width, so the strip sweeps the full line each time packs
        /// refresh.
        /// </summary>
        private void PerformPacksRefreshedAnimation()
        {
            LineOverlay.color = GetRandomDifficultyColor();
            LineOverlay.alpha = 1;
            
            LineOverlayAnimation.from = 0;
            LineOverlayAnimation.to = Line.width;
            LineOverlayAnimation.ResetToBeginning();
            LineOverlayAnimation.PlayForward();
        }

        /// <summary>
        /// Hides the overlay again. It also fixes the tween duration at 1.2 s, so from then on
        /// PacksRefreshedAnimationDuration, and with it the wait in ShowPacks, is 1.2 s instead of
        /// whatever the tween was set to.
        /// </summary>
        public void HandlePacksRefreshedAnimationFinished()
        {
            LineOverlay.alpha = 0;
            LineOverlayAnimation.duration = 1.2f;
        }
        
        /// <summary>
        /// Read by ShowPacks as the delay between starting the sweep and building the new pack set.
        /// </summary>
        private float PacksRefreshedAnimationDuration
        {
            get => LineOverlayAnimation.duration;
        }

        private Color GetRandomDifficultyColor()
        {
            // Cases 0, 1 and 2 pick VeryHard, Hard and Medium. Any other value falls through to
            // Easy.
            switch (Random.Next(4))
            {
            case 0:
                return DifficultyAppearance.VeryHard;
            case 1:
                return DifficultyAppearance.Hard;
            case 2:
                return DifficultyAppearance.Medium;
            default:
                return DifficultyAppearance.Easy;
            }
        }

        public void OnBtLeaderboardClicked()
        {
        }
        
        public void OnBtExitClicked()
        {
            // Called after the button tap action is finished
            PerformAction(Application.Quit, 0.1f);
        }

        public void OnBtAboutClicked()
        {
            ShowAboutHUD();
        }
        
        public void OnBtRemoveAdsClicked()
        {
            // Called after the button tap action is finished
            removeAdsUseCase.NotifyRemoveAdsButtonClicked(skipConfirmation: false /* We want to make sure the ads get removed ok */);
        }
        
        #region Analytics

        /// <summary>
        /// Logs FirstPackSelected with the pack id only when the PlayerPrefs flag is unset and no
        /// game has been started. The flag is set before logging, so the event goes out at most
        /// once per stored preferences.
        /// </summary>
        private void LogPackSelected(string packId)
        {
            var logged = PlayerPrefsHelper.GetBool("mobi.lorvovan.crossword.FirstPackSelected");
            var newUser = CrosswordContextBase.CrosswordGameStatistics.StartedGames == 0;
            if (!logged && newUser)
            {
                PlayerPrefsHelper.SetBool("mobi.lorvovan.crossword.FirstPackSelected", true);
                var parameters = new Dictionary<string, object>()
                {
                    { "PackId", packId }
                };
                Analytics.LogEvent("FirstPackSelected", parameters);
            }
        }

        #endregion

        #region HUDs

        /// <summary>
        /// Wires every about-HUD event. Closing, tapping outside, the easter egg, restore and rate
        /// dismiss the HUD. Contact, Facebook, Twitter and privacy leave it open and run their
        /// action after hudBtDismissDelay. The notification button and toggle are forwarded to the
        /// toggle-notifications use case. The application captured at the top supplies the version
        /// shown and the privacy URL.
        /// </summary>
        protected virtual void ShowAboutHUD()
        {
            var application = CrosswordContextBase.Application;
            var hud = CrosswordHUDHelper.ShowAboutHUD(UIRoot.gameObject, AboutHUDPrefab, application.Version);
            
            hud.TappedOutside += (sender, e) =>
            {
                hud.Dismiss();
            };

            hud.BtCloseClicked += (sender, e) =>
            {
                hud.Dismiss();
            };

            hud.EasterEggActivated += (sender, e) =>
            {
                hud.Dismiss();
                // The easter egg is activated before the reload, so the rebuilt MainMenu scene
                // starts after the activation.
                GameManager.ActivateEasterEgg();
                ReloadScene(); 
            };
            
            hud.BtContactClicked += (sender, e) =>
            {
                PerformAction(() =>
                {
                    // Any exception from collecting the contact details or opening the email is
                    // caught and logged with Debug.LogException, so it does not propagate out of
                    // the delayed action.
                    try
                    {
                        var app = CrosswordContextBase.Application;
                        var installation = CrosswordContextBase.CurrentInstallation;
                        var gameStatistics = CrosswordContextBase.CrosswordGameStatistics;
                        var localUser = GameManager.LocalUserManager.CurrentUser;
                        var userProductsManager = GameManager.UserProductsManager;
                        var contactInfo = ContactInfoHelper.MakeContactEmailInfo(
                            app, installation, gameStatistics, userProductsManager, localUser);
                        QuaneLio.Common.Email.EmailHelper.SendEmail(contactInfo);
                    }
                    catch (System.Exception exception)
                    {
                        Debug.LogException(exception);
                    }
                }, hudBtDismissDelay);
            };
            
            // The about HUD is dismissed before restoring, so the restore flow's spinner and
            // result HUDs are shown without it.
            hud.BtRestoreProductsClicked += (sender, e) =>
            {
                hud.Dismiss();
                restoreProductsUseCase.NotifyRestoreProductsButtonClicked();
            };
            
            hud.BtFacebookClicked += (sender, e) =>
            {
                PerformAction(() =>
                {
                    InterAppHelper.OpenAppLink(InterAppLinkFactory.MakeLorvoVanProfileOnFacebook());
                }, hudBtDismissDelay);
            };
            
            hud.BtTwitterClicked += (sender, e) =>
            {
                PerformAction(() =>
                {
                    InterAppHelper.OpenAppLink(InterAppLinkFactory.MakeLorvoVanProfileOnTwitter());
                }, hudBtDismissDelay);
            };
            
            hud.BtPrivacyClicked += (sender, e) =>
            {
                PerformAction(() =>
                {
                    WebBrowserHelper.OpenURL(application.PrivacyPolicyURL);
                }, hudBtDismissDelay);
            };
            
            hud.BtRateAppClicked += (sender, e) =>
            {
                // Rating goes through the positive/negative feedback HUD rather than straight to
                // the store.
                hud.Dismiss();
                ShowUserPositiveNegativeFeedbackHUD();
            };

            hud.BtNotificationsClicked += (sender, e) =>
            {
                // The HUD itself is handed to the use case along with the click.
                toggleNotificationsUseCase.HandleNotificationsButtonClicked(hud);
            };

            hud.NotificationsValueChanged += (sender, e) =>
            {
                toggleNotificationsUseCase.HandleNotificationsToggleValueChanged(e.Value);
            };
        }
        
        /// <summary>
        /// A positive answer opens the app's store reviews and a negative one opens a feedback
        /// email. Each answer dismisses the HUD first and acts after hudBtDismissDelay, and tapping
        /// outside only dismisses.
        /// </summary>
        private void ShowUserPositiveNegativeFeedbackHUD()
        {
            var hud = CrosswordHUDHelper.ShowUserPositiveNegativeFeedbackHUD(
                UIRoot.gameObject, UserPositiveNegativeFeedbackHUDPrefab);
            
            hud.Positive += (sender, e) =>
            {
                hud.Dismiss();
                PerformAction(() =>
                {
                    AppStoreHelper.OpenAppReviews(CrosswordContextBase.Application);
                }, hudBtDismissDelay);
            };
            
            hud.Negative += (sender, e) =>
            {
                hud.Dismiss();
                PerformAction(() =>
                {
                    QuaneLio.Common.Email.EmailHelper.SendEmail(MakeFeedbackContactInfo());
                }, hudBtDismissDelay);
            };
            
            hud.TappedOutside += (sender, e) =>
            {
                hud.Dismiss();
            };
        }

        /// <summary>
        /// The cancel action is empty, so declining just closes the HUD. Only confirmAction,
        /// supplied by the remove-ads use case, does anything.
        /// </summary>
        private void ShowRemoveAdsConfirmationHUD(string price, System.Action confirmAction)
        {
            System.Action cancelAction = () =>
            {
                
            };
            var hudOptions = RemoveAdsConfirmationHUDOptions.Make(price, confirmAction, cancelAction);
            ShowHUD(hudOptions);
        }

        private void ShowNotificationPermissionsConfirmationHUD(System.Action yesAction, System.Action noAction)
        {
            var hudOptions = PushNotificationsPermissionsHUDOptions.Make(yesAction, noAction);
            ShowHUD(hudOptions);
        }
        
        /// <summary>
        /// Gathers the same inputs as the about HUD's contact email but builds them with
        /// MakeFeedbackEmailInfo.
        /// </summary>
        private Brametor.Common.App.ContactInfo MakeFeedbackContactInfo()
        {
            var app = CrosswordContextBase.Application;
            var installation = CrosswordContextBase.CurrentInstallation;
            var gameStatistics = CrosswordContextBase.CrosswordGameStatistics;
            var localUser = GameManager.LocalUserManager.CurrentUser;
            var userProductsManager = GameManager.UserProductsManager;
            
            return ContactInfoHelper.MakeFeedbackEmailInfo(
                app, installation, gameStatistics, userProductsManager, localUser);
        }
        
        /// <summary>
        /// onDismissed is hooked to Dismissed rather than to the close button. Any path that
        /// dismisses the HUD continues the tap flow in HandleTappedPack.
        /// </summary>
        private void ShowNewDiamondPackShapesHUD(System.Action onDismissed)
        {
            var hud = HUDHelper_New.ShowCloseButtonHUD(UIRoot.gameObject, NewPacksAndShapesHUDPrefab);
            
            hud.BtCloseClicked += (sender, e) =>
            {
                hud.Dismiss();
            };
            
            hud.Dismissed += (sender, e) =>
            {
                onDismissed.InvokeSafely();
            };
        }

        #endregion

        #region Filters

        /// <summary>
        /// Use in initialization step only (e.g.: Start)
        /// </summary>
        private void InitFilterMenu()
        {
            // Enabling here lets PresentFilterMenu and DismissFilterMenu run; until then both
            // return at once.
            isFilterMenuEnabled = true;
            
            UpdateCurrentFilterText(currentShowPacksFilter);
            UpdateCurrentFilterToggle(currentShowPacksFilter);
        }

        /// <summary>
        /// The menu is dismissed whatever was chosen. Picking the filter already in use changes
        /// nothing else. A new filter is stored in GameManager, which currentShowPacksFilter reads,
        /// before the label and toggles are updated.
        /// </summary>
        private void HandleFilterSelected(ShowPacksFilter filter)
        {
            DismissFilterMenu();
            
            if (filter != currentShowPacksFilter)
            {
                GameManager.ShowPacksFilter = filter;
                UpdateCurrentFilterText(filter);
                UpdateCurrentFilterToggle(filter);

                // Wait for the packs to be completely refreshed before notifying
                isAwaitingFilterRefresh = true;
                
                if (pagedPackSet != null)
                {
                    pagedPackSet.FadeOut(0.4f);
                }
                
                // Wait for the menu to hide first.
                // The async nature of Unity lead to a delay of one or two frames in our tween when
                // running the async operation right away.
                // The difference between this and simply waiting until the tween finishes is that 
                // we don't need to clear the tween delay (on HideFilterMenu i.e. it would look weird).
                float delay = showFilterMenuAnimationDuration + 0.1f;
                PerformAction(showPacksUseCase.NotifyShowPacksFilterChanged, delay);
            }
        }
        
        private void UpdateCurrentFilterText(ShowPacksFilter filter)
        {
            // Sets the filter button label to the localized name of the filter.
            CurrentFilterButtonText.text = GetFilterText(filter);
        }

        private string GetFilterText(ShowPacksFilter filter)
        {
            string text;
            // Uncompleted and Completed have their own keys. Every other value, All included,
            // shows "PacksAll".
            switch (filter)
            {
            case ShowPacksFilter.Uncompleted:
                text = Localization.Get("PacksUncompleted");
                break;
                
            case ShowPacksFilter.Completed:
                text = Localization.Get("PacksCompleted");
                break;
                
            default:
                text = Localization.Get("PacksAll");
                break;
            }
            return text;
        }
        
        /// <summary>
        /// The toggle's own animation gets 0.2 s before the filter is applied and the menu closes.
        /// </summary>
        private void HandleToggleSelected(ShowPacksFilter filter)
        {
            PerformAction(() =>
            {
                HandleFilterSelected(filter);
            }, 0.2f);
        }
        
        /// <summary>
        /// The first show attempt, whether packs or the empty message, fades in the current-filter
        /// button. Later attempts do nothing.
        /// </summary>
        private void HandleShowPacksAttemptPerformed()
        {
            if (!showPacksAttemptPerformed)
            {
                showPacksAttemptPerformed = true;
                TweenShowCurrentFilterButton.PlayForward();
            }
        }
        
        /// <summary>
        /// For the three known filters exactly one toggle ends up on.
        /// </summary>
        private void UpdateCurrentFilterToggle(ShowPacksFilter filter)
        {
            TgUncompleted.value = filter == ShowPacksFilter.Uncompleted;
            TgCompleted.value = filter == ShowPacksFilter.Completed;
            TgAll.value = filter == ShowPacksFilter.All;
        }

        /// <summary>
        /// Opens or closes the menu depending on isFilterMenuVisible. Both paths still pass the
        /// guards in Present and Dismiss.
        /// </summary>
        private void ToggleFilterMenu()
        {
            if (isFilterMenuVisible)
            {
                DismissFilterMenu();
            }
            else
            {
                PresentFilterMenu();
            }
        }
        
        private void PresentFilterMenu()
        {
            // Ignored while the menu is disabled (for example during the walkthrough's first
            // second), already open, or still animating.
            if (!isFilterMenuEnabled || isFilterMenuVisible || isAnimatingFilterMenu)
            {
                return;
            }
            
            // Notify the use case to check if we should stop showing the walkthrough
            showPacksFilterWalkthroughUseCase.NotifyShowPacksFilterMenuOpened();

            // The current-filter button hides with no delay while the overlay and menu scale in.
            TweenShowCurrentFilterButton.delay = 0;
            TweenShowCurrentFilterButton.PlayReverse();
            
            TweenShowScreenOverlay.PlayForward();
            TweenShowFilterMenu.PlayForward();
            
            // Update state
            HandleShowFilterMenuAnimationStarted();
        }
        
        private void DismissFilterMenu()
        {
            // Ignored while disabled, already hidden, or still animating.
            if (!isFilterMenuEnabled || !isFilterMenuVisible || isAnimatingFilterMenu)
            {
                return;
            }
            
            // The current-filter button reappears only after 0.4 s, once the menu has mostly
            // scaled away.
            TweenShowCurrentFilterButton.delay = 0.4f;
            TweenShowCurrentFilterButton.PlayForward();
            
            TweenShowFilterMenu.PlayReverse();
            TweenShowScreenOverlay.PlayReverse();
            
            // Update state
            HandleHideFilterMenuAnimationStarted();
        }
        
        private void HandleShowFilterMenuAnimationStarted()
        {
            isAnimatingFilterMenu = true;
            isFilterMenuVisible = true;
            // The refresh line overlay is hidden while the menu is open and restored when the hide
            // finishes.
            SetLineOverlayVisible(false);
        }

        private void HandleHideFilterMenuAnimationStarted()
        {
            isAnimatingFilterMenu = true;
        }

        private void HandleHideFilterMenuAnimationFinished()
        {
            SetLineOverlayVisible(true);
            isFilterMenuVisible = false;
        }

        private void SetLineOverlayVisible(bool visible)
        {
            // Collapses the overlay by scaling Y to 0 rather than changing alpha, which the
            // refresh animation sets.
            LineOverlay.transform.localScale = visible ? new Vector3(1f, 1f, 1f) : new Vector3(1f, 0f, 1f);
        }

        /// <summary>
        /// Shows one empty-state container at a time: the Completed filter gets its own, and every
        /// other filter shares the All/Uncompleted one. It starts at alpha 0 and fades in through
        /// the TweenAlpha on the same object. If a container is already shown this does nothing.
        /// </summary>
        private void ShowEmptyPacksContainer(ShowPacksFilter filter)
        {
            if (currentEmptyPacksContainer == null)
            {
                currentEmptyPacksContainer = filter == ShowPacksFilter.Completed ?
                    EmptyPacksContainerCompleted : EmptyPacksContainerAllOrUncompleted;

                currentEmptyPacksContainer.alpha = 0f;
                currentEmptyPacksContainer.gameObject.SetActive(true);
                
                var tween = currentEmptyPacksContainer.GetComponent<TweenAlpha>();
                tween.ResetToBeginning();
                tween.PlayForward();
            }
        }
        
        /// <summary>
        /// Hides whichever empty container is shown and clears the field, so the next
        /// ShowEmptyPacksContainer may pick either one.
        /// </summary>
        private void DismissEmptyPacksContainersIfNeeded()
        {
            if (currentEmptyPacksContainer != null)
            {
                currentEmptyPacksContainer.gameObject.SetActive(false);
                currentEmptyPacksContainer = null;
            }
        }

        /// <summary>
        /// Disables the filter menu for 1 s so packs can refresh without the user opening it. It
        /// then re-enables the menu, shows the walkthrough container and opens the menu as
        /// walkthrough step 1.
        /// </summary>
        private void ShowPacksFilterWalkthroughContainer()
        {
            isFilterMenuEnabled = false;
            
            // Allow packs to be shown (refreshed) before enabling.
            System.Action showWalkthroughAction = () =>
            {
                isFilterMenuEnabled = true;
                
                FilterWalkthroughContainer.gameObject.SetActive(true);
                HandlePacksFilterWalkthroughFirstStepStarted();
            };
            PerformAction(showWalkthroughAction, 1f);
        }
        
        /// <summary>
        /// Pause in seconds before acting on a HUD button, used throughout the about and feedback
        /// HUDs and before the purchased-pack highlight.
        /// </summary>
        private const float hudBtDismissDelay = 0.25f;
        /// <summary>
        /// Total time the menu tween takes, its delay plus its duration. HandleFilterSelected waits
        /// this long before reloading packs.
        /// </summary>
        private float showFilterMenuAnimationDuration
        {
            get => TweenShowFilterMenu.delay + TweenShowFilterMenu.duration;
        }

        /// <summary>
        /// Set by the first show attempt so the current-filter button fades in only once.
        /// </summary>
        private bool showPacksAttemptPerformed;

        #region UI Events

        /// <summary>
        /// Activated after the 1 s wait in ShowPacksFilterWalkthroughContainer.
        /// </summary>
        public UIWidget FilterWalkthroughContainer;
        
        public void HandleToggleFilterTapped(UIToggle toggle)
        {
            // Any toggle that is neither TgUncompleted nor TgCompleted, TgAll included, selects
            // All.
            ShowPacksFilter selectedFilter = ShowPacksFilter.All;
            if (toggle == TgUncompleted)
            {
                selectedFilter = ShowPacksFilter.Uncompleted;
            }
            else if (toggle == TgCompleted)
            {
                selectedFilter = ShowPacksFilter.Completed;
            }
            
            HandleToggleSelected(selectedFilter);
        }

        public void HandleFilterScreenOverlayTapped()
        {
            // Tapping the dim overlay behind the menu closes it, subject to the same guards as the
            // back button.
            DismissFilterMenu();
        }

        public void HandleCurrentFilterButtonTapped()
        {
            ToggleFilterMenu();
        }
        
        /// <summary>
        /// Called when the menu tween ends in either direction. The animating flag is cleared on
        /// both, and a tween factor under 0.1 means the tween ended reversed, that is, hidden.
        /// </summary>
        public void HandleTweenShowFilterMenuFinished()
        {
            isAnimatingFilterMenu = false;

            bool tweenFactorIsZeroFloatCorrected = System.Math.Abs(TweenShowFilterMenu.tweenFactor) < 0.1f; // 1.1754944e-38f is not enough
            if (tweenFactorIsZeroFloatCorrected)
            {
                HandleHideFilterMenuAnimationFinished();
            }
        }
        
        public void OnEmptyPacksContainerCompletedButtonTapped()
        {
            // The empty Completed view's button switches the filter to Uncompleted, going through
            // the same fade and reload as a toggle.
            HandleFilterSelected(ShowPacksFilter.Uncompleted);
        }
        
        public void OnEmptyPacksContainerAllOrUncompletedButtonTapped()
        {
            // The All/Uncompleted empty view retries loading with the current filter instead of
            // changing it.
            showPacksUseCase.NotifyRetryButtonClicked();
        }

        #endregion

        /// <summary>
        /// i.e.: Filter walkthrough step 1.
        /// </summary>
        public void HandlePacksFilterWalkthroughFirstStepStarted()
        {
            // Opens the menu, since the walkthrough starts with it closed.
            ToggleFilterMenu();
        }
        
        /// <summary>
        /// i.e.: Filter walkthrough step 3.
        /// </summary>
        public void HandlePacksFilterWalkthroughFirstStepCompleted()
        {
            // Closes the menu, then plays the bounce tween to draw attention back to it.
            ToggleFilterMenu();
            TweenBounceFilterMenu.PlayForward();
        }

        /// <summary>
        /// TweenShowScreenOverlay and TweenShowFilterMenu play forward to show and reverse to hide.
        /// TweenShowCurrentFilterButton runs the opposite way to them.
        /// </summary>
        public TweenAlpha TweenShowScreenOverlay;
        public TweenScale TweenShowFilterMenu;
        public TweenAlpha TweenShowCurrentFilterButton;
        public TweenScale TweenBounceFilterMenu;
        
        public UILabel CurrentFilterButtonText;
        public UISprite FilterScreenOverlay;

        public UIToggle TgAll;
        public UIToggle TgCompleted;
        public UIToggle TgUncompleted;
        
        public UIWidget EmptyPacksContainerCompleted;
        public UIWidget EmptyPacksContainerAllOrUncompleted;
        /// <summary>
        /// The empty-state container now on screen, or null when none is shown.
        /// </summary>
        private UIWidget currentEmptyPacksContainer;
        
        /// <summary>
        /// Gate for presenting and dismissing the menu. It is false before InitFilterMenu and
        /// during the walkthrough's first second.
        /// </summary>
        private bool isFilterMenuEnabled;
        /// <summary>
        /// True from the start of the show animation until the hide animation finishes.
        /// </summary>
        private bool isFilterMenuVisible;
        /// <summary>
        /// True while a show or hide tween is running. Present and Dismiss are ignored then.
        /// </summary>
        private bool isAnimatingFilterMenu;
        /// <summary>
        /// Set when a new filter is chosen and cleared by the next ShowPacks made while the menu is
        /// closed.
        /// </summary>
        private bool isAwaitingFilterRefresh;
        /// <summary>
        /// Reads GameManager each time, so it reflects a filter stored by HandleFilterSelected at
        /// once.
        /// </summary>
        private ShowPacksFilter currentShowPacksFilter 
        {
            get => GameManager.ShowPacksFilter;
        }

        #endregion

        #region Use cases

        /// <summary>
        /// Set by ShowPurchasePackSuccessMesssage and consumed by
        /// HighlightLastPurchasedPackIfNeeded the next time a pack set is shown.
        /// </summary>
        protected IPackMetadata lastPurchasedPack;

        protected IShowPacksUseCase showPacksUseCase;
        protected IRemoveAdsUseCase removeAdsUseCase;
        protected IPurchasePackUseCase purchasePackUseCase;
        protected IRestoreProductsUseCase restoreProductsUseCase;
        protected ToggleNotificationsUseCase toggleNotificationsUseCase;
        protected ShowNotificationsReminderUseCase showNotificationsReminderUseCase;
        protected ShowDiamondPackShapesAlertUseCase showDiamondPackShapesAlertUseCase;
        protected ShowPacksFilterWalkthroughUseCase showPacksFilterWalkthroughUseCase;

        /// <summary>
        /// Subclasses build the show-packs use case here. This scene is passed as its output port.
        /// </summary>
        protected abstract IShowPacksUseCase
            MakeShowPacksUseCase(IShowPacksUseCaseOutputPort presenter);

        /// <summary>
        /// Called right after each new pack set is built, on the same queued action, with the
        /// metadata that was shown.
        /// </summary>
        protected abstract void ExecutePostShowPacksUseCases(IList<IPackMetadata> shownPackMetadatas);

        /// <summary>
        /// This scene is passed as the output port to every use case that takes one. The
        /// register-for-notifications use case is shared by the reminder and toggle use cases and
        /// kept in no field of its own.
        /// </summary>
        protected override void MakeUseCases()
        {
            var crosswordGameStatistics = CrosswordContextBase.CrosswordGameStatistics;
            var remoteNotificationManager = GameManager.RemoteNotificationManager;
            
            showPacksUseCase = MakeShowPacksUseCase(this);
            removeAdsUseCase = new RemoveAdsUseCase(userProductsManager, crosswordGameStatistics, this, "MainMenu");
            purchasePackUseCase = new PurchasePackUseCase(userProductsManager, this, "MainMenu");
            restoreProductsUseCase = new RestoreProductsUseCase(userProductsManager, this);
            showDiamondPackShapesAlertUseCase = new ShowDiamondPackShapesAlertUseCase();
            showPacksFilterWalkthroughUseCase = new ShowPacksFilterWalkthroughUseCase(crosswordGameStatistics, this);
            
            var registerForNotificationsUseCase = new RegisterForNotificationsUseCase(remoteNotificationManager, this);
            showNotificationsReminderUseCase = new ShowNotificationsReminderUseCase(registerForNotificationsUseCase, crosswordGameStatistics);
            toggleNotificationsUseCase = new ToggleNotificationsUseCase(registerForNotificationsUseCase);
        }

        /// <summary>
        /// Drops the stored use case references. The shared register-for-notifications instance has
        /// no field to clear.
        /// </summary>
        protected override void ReleaseUseCases()
        {
            showPacksUseCase = null;
            removeAdsUseCase = null;
            purchasePackUseCase = null;
            restoreProductsUseCase = null;
            showDiamondPackShapesAlertUseCase = null;
            showPacksFilterWalkthroughUseCase = null;
            showNotificationsReminderUseCase = null;
            toggleNotificationsUseCase = null;
        }

        /// <summary>
        /// Only these four use cases register and unregister for events. The pair must stay
        /// symmetric with UnregisterForUseCasesEvents.
        /// </summary>
        protected override void RegisterForUseCasesEvents()
        {
            showPacksUseCase.RegisterForEvents();
            removeAdsUseCase.RegisterForEvents();
            purchasePackUseCase.RegisterForEvents();
            restoreProductsUseCase.RegisterForEvents();
        }

        protected override void UnregisterForUseCasesEvents()
        {
            showPacksUseCase.UnregisterForEvents();
            removeAdsUseCase.UnregisterForEvents();
            purchasePackUseCase.UnregisterForEvents();
            restoreProductsUseCase.UnregisterForEvents();
        }

        #endregion

        #region Show pack list use case output port

        /// <summary>
        /// Clears any previous loading spinner or empty view before queuing the loading spinner, so
        /// the two never show together.
        /// </summary>
        public void ShowLoadingPacksHUD()
        {
            HidePackLoadingAndEmptyPacksContainersIfNeeded();
            
            PerformActionOnMainThread(ShowLoadingCrosswordsHUDIfNeeded);
        }

        /// <summary>
        /// The show attempt is recorded and the old spinner and empty view are cleared in every
        /// case. When the filter menu is open, no set is built here. After a filter change the set
        /// is built at once; otherwise the line sweep plays first and the set is built after
        /// PacksRefreshedAnimationDuration. Either way ExecutePostShowPacksUseCases follows the
        /// build on the same queued action.
        /// </summary>
        public void ShowPacks(IList<IPackMetadata> packMetadatas)
        {
            PerformActionOnMainThread(HandleShowPacksAttemptPerformed);

            HidePackLoadingAndEmptyPacksContainersIfNeeded();
            
            // Do not animate when a HUD is present
            if (!isFilterMenuVisible)
            {
                if (isAwaitingFilterRefresh)
                {
                    isAwaitingFilterRefresh = false;
                    PerformActionOnMainThread(() =>
                    {
                        ShowPagedPackSet(packMetadatas);
                        ExecutePostShowPacksUseCases(packMetadatas);
                    });
                }
                else
                {
                    PerformActionOnMainThread(() =>
                    {
                        PerformPacksRefreshedAnimation();

                        // Give the widgets time to hide and reset
                        PerformAction(() =>
                        {
                            // Show the new widgets starting from their default state
                            PerformActionOnMainThread(() =>
                            {
                                // The delayed action queues once more on the main thread before
                                // touching widgets.
                                ShowPagedPackSet(packMetadatas);
                                ExecutePostShowPacksUseCases(packMetadatas);
                            });
                        }, PacksRefreshedAnimationDuration);
                    });
                }
            }
        }
        
        /// <summary>
        /// Clears the spinner and any old empty view, then shows the container matching the current
        /// filter, with the show attempt recorded on the same queued action.
        /// </summary>
        public void ShowEmptyPacksMessage()
        {
            HidePackLoadingAndEmptyPacksContainersIfNeeded();

            PerformActionOnMainThread(() =>
            {
                HandleShowPacksAttemptPerformed();
                ShowEmptyPacksContainer(currentShowPacksFilter);
            });
        }

        public void ShowLoadingPacksInBackgroundSpinner()
        {
        }

        public void HideLoadingPacksInBackgroundSpinner()
        {
        }

        /// <summary>
        /// Queues both clean-ups on the main thread. The spinner flag and the container field are
        /// changed only there.
        /// </summary>
        private void HidePackLoadingAndEmptyPacksContainersIfNeeded()
        {
            PerformActionOnMainThread(HideLoadingCrosswordsHUDIfNeeded);
            PerformActionOnMainThread(DismissEmptyPacksContainersIfNeeded);
        }

        #endregion

        #region Remove ads use case output port

        public void ShowRemoveAdsButton()
        {
            // The remove-ads use case decides whether the button is shown. The scene only toggles
            // its GameObject on the main thread.
            PerformActionOnMainThread(() => { BtRemoveAds.gameObject.SetActive(true); });
        }
        
        public void HideRemoveAdsButton()
        {
            PerformActionOnMainThread(() => { BtRemoveAds.gameObject.SetActive(false); });
        }
        
        /// <summary>
        /// Shows the product's Price in the confirmation HUD. confirmAction comes back from the use
        /// case and runs only if the user confirms.
        /// </summary>
        public void ShowRemoveAdsConfirmationHUD(IProduct removeAdsProduct, System.Action confirmAction)
        {
            PerformActionOnMainThread(() => 
            {
                ShowRemoveAdsConfirmationHUD(removeAdsProduct.Price, confirmAction);
            });
        }

        #endregion

        #region Restore products use case output port

        public void ShowPurchaseSuccessMesssage()
        {
        }

        public void ShowPurchaseFailureMesssage()
        {
            PerformActionOnMainThread(() =>
            {
                // Shows a plain OK HUD with the localized failure text.
                ShowOkHUD(Localization.Get("FailedToPurchaseProduct"));
            });
        }

        public void ShowRestoreProductsSuccessMesssage()
        {
            PerformActionOnMainThread(() =>
            {
                ShowOkHUD(Localization.Get("ProductsRestored"));
            });
        }

        public void ShowRestoreProductsFailureMesssage()
        {
            PerformActionOnMainThread(() =>
            {
                ShowOkHUD(Localization.Get("FailedToRestoreProducts"));
            });
        }
        
        public void ShowActivityIndicatorHUD()
        {
            // Show activity indicator
            PerformActionOnMainThread(() =>
            {
                // A spinner with no title or message, unlike the loading-crosswords one.
                ShowSpinnerHUD(null, null);
            });
        }

        public void HideActivityIndicatorHUD()
        {
            // Hide activity indicator
            PerformActionOnMainThread(HideSpinnerHUD);
        }

        #endregion
        
        #region Use cases output ports

        public void HandlePackPurchased(IPackMetadata packMetadata)
        {
            // Forwards the purchased pack to GameManager.
            GameManager.HandlePackPurchased(packMetadata);
        }
        
        public void ShowPurchasePackSuccessMesssage(IPackMetadata packMetadata, IProduct packProduct)
        {
            // Only records the pack. The bounce happens when the next pack set is shown and its
            // Shown event fires.
            lastPurchasedPack = packMetadata;
        }

        public void ShowPurchasePackFailureMesssage()
        {
            PerformActionOnMainThread(() =>
            {
                ShowOkHUD(Localization.Get("FailedToPurchasePack"));
            });
        }
        
        public void AskForNotificationsPermissions(System.Action yesAction, System.Action noAction)
        {
            // Shows the permission HUD. yesAction and noAction are supplied by the caller.
            ShowNotificationPermissionsConfirmationHUD(yesAction, noAction);
        }

        #endregion
        
        public void ShowPacksFilterWalkthrough()
        {
            // Called by the walkthrough use case to start the walkthrough.
            ShowPacksFilterWalkthroughContainer();
        }
        
        /// <summary>
        /// Read from GameManager on each access. MakeUseCases hands this value to the remove-ads,
        /// purchase-pack and restore use cases.
        /// </summary>
        protected IUserProductsManager userProductsManager
        {
            get => GameManager.UserProductsManager;
        }
    }
}

/*
 * The main menu scene extends MainMenuBase with a button and a HUD for suggesting a crossword. It
 * creates a SuggestCrosswordUseCase with itself as the output port, so the use case decides when
 * ShowSuggestCrosswordButton, HideSuggestCrosswordButton and ShowSuggestCrosswordHUD run. Each
 * lifecycle override mirrors the base. Setup calls the base first and then handles the extra use
 * case, and teardown handles the extra use case first and then calls the base. It also builds the
 * show-packs use case and chooses which follow-up use case runs after packs are shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.Ads.API;
using Brametor.Common.Analytics.Impl;
using Brametor.Common.Audio.API;
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Settings.API;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UseCases.Base.API;
using Brametor.Common.UseCases.CrossPromotion.API;
using QuaneLio.Common.Localization;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Controller.UseCases.API;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.Purchasing.API.Products;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.UI.Scenes;
using LorvoVan.CrosswordBase.UI.UseCases.SuggestCrossword.API;
using LorvoVan.CrosswordBase.UI.UseCases.ShowPacks.API;
using LorvoVan.CrosswordBase.UI.UseCases.CrossPromotion.Impl;
using LorvoVan.CrosswordBase.UI.Utils;
using LorvoVan.BrametorCrossword.UI.UseCases.SuggestCrossword.Impl;
using UnityEngine;
using LorvoVan.CrosswordBase.UI.HUDs;

namespace LorvoVan.BrametorCrossword.UI.Scenes
{
    public class MainMenu : MainMenuBase, ISuggestCrosswordUseCaseOutputPort
    {
        /*-------------------------------------------------------------------------------------------------------------
         * 
         * PUBLIC FIELDS
         * 
         *------------------------------------------------------------------------------------------------------------*/
        public GameObject SuggestPuzzleHUDPrefab;
        /// <summary>
        /// The button object that ShowSuggestCrosswordButton and HideSuggestCrosswordButton
        /// activate and deactivate.
        /// </summary>
        public GameObject BtSuggestCrossword;
        /// <summary>
        /// The scale tween played when the button is shown with animation.
        /// </summary>
        public TweenScale BtSuggestCrosswordAnim;

        /*-------------------------------------------------------------------------------------------------------------
         * 
         * PRIVATE FIELDS
         * 
         *------------------------------------------------------------------------------------------------------------*/
        private ISuggestCrosswordUseCase suggestCrosswordUseCase;

        /*-------------------------------------------------------------------------------------------------------------
         * 
         * PUBLIC METHODS
         * 
         *------------------------------------------------------------------------------------------------------------*/
        public void OnBtSuggestCrosswordClicked()
        {
            // Switching the tween style to Once lets any repeating scale animation end after its
            // current pass. The click is then passed to the use case.
            BtSuggestCrosswordAnim.style = UITweener.Style.Once;
            suggestCrosswordUseCase.NotifySuggestCrosswordButtonClicked();
        }

        #region SuggestCrossword Use Case

        protected override void MakeUseCases()
        {
            // The base use cases are made first, then the suggest use case, with this scene as its
            // output port.
            base.MakeUseCases();
            var gameStatistics = CrosswordContextBase.CrosswordGameStatistics;
            suggestCrosswordUseCase = new SuggestCrosswordUseCase(gameStatistics, Analytics, this);
        }

        protected override void ReleaseUseCases()
        {
            // The scene's own use case is released before the base use cases, the reverse of the
            // order in MakeUseCases.
            suggestCrosswordUseCase = null;
            base.ReleaseUseCases();
        }

        protected override void RegisterForUseCasesEvents()
        {
            base.RegisterForUseCasesEvents();
            // This runs after MakeUseCases; if it ran earlier, suggestCrosswordUseCase would still
            // be null here.
            suggestCrosswordUseCase.RegisterForEvents();
        }

        protected override void UnregisterForUseCasesEvents()
        {
            // The scene's own use case unregisters before the base use cases, the reverse of the
            // registration order.
            suggestCrosswordUseCase.UnregisterForEvents();
            base.UnregisterForUseCasesEvents();
        }

        #endregion // SuggestCrossword Use Case

        protected override IShowPacksUseCase MakeShowPacksUseCase(IShowPacksUseCaseOutputPort presenter)
        {
            // The dependencies come from the shared context and GameManager. The current user is
            // read once, so the use case keeps the user object that is current at creation time.
            IAppSettingsListener appSettings = CrosswordContextBase.AppSettingsListener;
            ICrosswordGameStatistics gameStatistics = CrosswordContextBase.CrosswordGameStatistics;
            ILocalUser localUser = GameManager.LocalUserManager.CurrentUser;
            IUserProductsManager userProductsManager = GameManager.UserProductsManager;
            IPackIndexManager packIndexManager = GameManager.PackIndexManager;
            IGetIndexPacksUseCase getPacksUseCase = GameManager.GetIndexPacksUseCase;
            IGetUserPacksUseCase getUserPacksUseCase = GameManager.GetUserPacksUseCase;
            IRefreshPacksUseCase refreshPacksUseCase = GameManager.RefreshPacksUseCase;

            return new CrosswordBase.UI.UseCases.ShowPacks.Impl.ShowPacksUseCase(appSettings, gameStatistics, localUser, userProductsManager,
                                                                                 packIndexManager, getPacksUseCase, getUserPacksUseCase,
                                                                                 refreshPacksUseCase, presenter);
        }

        public void ShowSuggestCrosswordButton(bool animated)
        {
            // The button is activated before the tween plays. With animated set to false, it
            // simply appears at its current scale.
            BtSuggestCrossword.SetActive(true);
            if (animated)
            {
                BtSuggestCrosswordAnim.PlayForward();
            }
        }

        public void HideSuggestCrosswordButton()
        {
            BtSuggestCrossword.SetActive(false);   
        }

        public void ShowSuggestCrosswordHUD(Action<Dictionary<string, object>> onSuggested)
        {
            // Instantiates the HUD from SuggestPuzzleHUDPrefab under the UI root.
            var suggestHUD = CrosswordHUDHelper.ShowSuggestPuzzleHUD(UIRoot.gameObject, SuggestPuzzleHUDPrefab);
            // Both the close button and a tap outside the HUD dismiss it.
            suggestHUD.BtCloseClicked += (sender, e) => suggestHUD.Dismiss();
            suggestHUD.TappedOutside += (sender, e) => suggestHUD.Dismiss();
            // On a suggestion, the HUD's Suggestions dictionary is passed to the caller's callback
            // through InvokeSafely. This handler does not dismiss the HUD.
            suggestHUD.Suggested += (sender, e) => onSuggested.InvokeSafely(e.Suggestions);
        }

        /*-------------------------------------------------------------------------------------------------------------
         * 
         * PROTECTED METHODS
         * 
         *------------------------------------------------------------------------------------------------------------*/
        protected override void ExecutePostShowPacksUseCases(IList<IPackMetadata> shownPackMetadatas)
        {
            // The filter walkthrough is tried first. The notifications reminder is tried only when
            // the walkthrough's TryExecute returns false, so at most one of the two runs per call.
            if (!showPacksFilterWalkthroughUseCase.TryExecute())
            {
                showNotificationsReminderUseCase.TryExecute();
            }
        }
    }
}

/*
 * Drives the pack screen for GameManager.CurrentPack: Awake fills the header, copies the pack
 * shape into each puzzle and builds a paged puzzle widget whose tap event leads to gameplay.
 * Tapping a completed puzzle first shows a play-again-or-view alert; any other puzzle plays at
 * once. OpenGameplay shows a loading HUD, preloads the gameplay scene with activation held back,
 * then hands control to the remove-ads preface use case, whose callback activates the scene.
 * PackMenu is also that use case's output port, so the spinner, preface and purchase-result HUDs
 * are drawn here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.Scenes;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.Purchasing.API.Products;
using LorvoVan.CrosswordBase.Scenes.API;
using LorvoVan.CrosswordBase.UseCases.RemoveAdsPreface.API;
using QuaneLio.Common.Context;
using Brametor.Common.Purchasing.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Scenes
{
	/// <summary>
	/// The price string is inserted into the localized Buy_Now_0_ format for the first button; the
	/// Later button gets no action, and a tap outside runs tapOutsideAction.
	/// </summary>
	public static class RemoveAdsConfirmationHUDOptions
	{
		public static HUDOptions Make(string price, Action confirmAction, Action tapOutsideAction)
		{
			string message = Localization.Get("AdFreeVersionAndroid", true);

			return new HUDOptions {
				Message = message,
				Bt1 = new ButtonSetup {
					Text = Localization.Format("Buy_Now_0_", price),
					Action = confirmAction
				},
				Bt2 = new ButtonSetup {
					Text = Localization.Get("Later", true),
				},
				Style = HUDOptions.HUDStyle.IncentivizedVertical,
				TappedOutsideAction = tapOutsideAction
			};
		}
	}

	public static class PushNotificationsPermissionsHUDOptions
	{
		public static HUDOptions Make(Action yesAction, Action noAction)
		{
			return new HUDOptions {
				Title = Localization.Get("PushNotifPermissionsTitle", true),
				Message = Localization.Get("PushNotifPermissionsMessage", true),
				Bt1 = new ButtonSetup {
					Text = Localization.Get("PushNotifPermissionsAccept", true),
					Action = yesAction,
					ActionDelay = 0.15f
				},
				Bt2 = new ButtonSetup {
					Text = Localization.Get("PushNotifPermissionsDeny", true),
					Action = noAction,
					ActionDelay = 0.15f
				},
				Style = HUDOptions.HUDStyle.IncentivizedVertical
			};
		}
	}

	public class PackMenu : Base.CrosswordUseCaseSceneBase, IRemoveAdsPrefaceUseCaseOutputPort
	{
		private UI.Entities.Widgets.UIPagedPuzzleSetWidget pagedPuzzleSet;

		public UILabel LbPackTitle;
		public UIWidget PuzzlesPlaceholder;
		public GameObject LoadingHUDPrefab;
		public GameObject PagedPuzzleSetPrefab;
		public UIWidget HeaderLine;
		public UIWidget IconSquare;
		public UIWidget IconDiamond;
		public Appearance.UIDifficultyAppearance DifficultyAppearance;
		public GameObject RemoveAdsPrefaceHUDPrefab;
		public GameObject LoadPuzzleFullscreenHUDPrefab;

		private IRemoveAdsPrefaceUseCase removeAdsPrefaceUseCase;

		public override void OnBackButtonPressed()
		{
			NavigateBackToMainMenu();
		}

		public override void OnMenuButtonPressed()
		{
		}

		protected override void Awake()
		{
			base.Awake();

			// For a pack titled Morning the label reads "Morning [AF](<difficulty> - <size>)",
			// using each value's ToString.
			LbPackTitle.text = string.Format("{0} [AF]({1} - {2})", currentPack.Title, currentPack.Difficulty, currentPack.Size);
			HeaderLine.color = DifficultyAppearance.GetColor(currentPack.Difficulty);

			// Static string.Equals is an ordinal, case-sensitive match, so only exactly "diamond"
			// shows the diamond icon; "Diamond", null or any other shape shows the square icon.
			var isDiamond = string.Equals(currentPack.Shape, "diamond");
		
			if (isDiamond)
				IconDiamond.gameObject.SetActive(true);
			else
				IconSquare.gameObject.SetActive(true);

			// Runs before the widget is built, so each puzzle's Extra already carries the pack
			// shape when Init receives the list.
			AssignPuzzleMetadatasExtras(currentPack);
		
			PerformActionOnMainThread(()=> 
				{
					ShowPagedPuzzleSet(currentPack.PuzzleMetadatas, GameManager.LastPlayedPuzzleId);
				});
		}

		protected override void Start()
		{
			base.Start();

			Analytics.LogScreen("PackMenu");
		}

		protected override void OnDisable()
		{
			// While the application is quitting the widget is left alone; on any other disable it
			// is unsubscribed and destroyed.
			if(!GameContext.IsApplicationQuitting)
				ReleaseCurrentPagedPuzzleSet();

			base.OnDisable();
		}
		#region Event Handlers
		public void OnBtBackClicked()
		{
			NavigateBackToMainMenu();
		}
		#endregion
		#region Transitions
		void NavigateBackToMainMenu()
		{
			SceneManager.OpenScene(CrosswordScene.MainMenu);
		}
		#endregion

		private void ShowPagedPuzzleSet(IList<ICrosswordPuzzleMetadata> puzzleMetadatas, string focusedPuzzleID)
		{
			ReleaseCurrentPagedPuzzleSet();
		
			var go = NGUITools.AddChild(PuzzlesPlaceholder.gameObject, PagedPuzzleSetPrefab);

			pagedPuzzleSet = go.GetComponent<UI.Entities.Widgets.UIPagedPuzzleSetWidget>();
			pagedPuzzleSet.Init(PuzzlesPlaceholder, puzzleMetadatas, focusedPuzzleID);
			pagedPuzzleSet.TappedPuzzle +=  HandleTappedPuzzle;
		}

		private void ReleaseCurrentPagedPuzzleSet()
		{
			if (pagedPuzzleSet != null)
			{
				// Unsubscribing before Destroy detaches this scene's handler from the widget;
				// setting null makes a second call a no-op.
				pagedPuzzleSet.TappedPuzzle -= HandleTappedPuzzle;
				NGUITools.Destroy(pagedPuzzleSet.gameObject);
				pagedPuzzleSet = null;
			}
		}

		private void HandleTappedPuzzle(object sender, UI.Entities.Widgets.UIPuzzleSetEventArgs e)
		{
			var puzzleMetadata = e.PuzzleMetadata;
		
			// Play and view differ only in the GameManager notification sent before the same
			// OpenGameplay coroutine.
			Action playPuzzle = () =>
			{
				GameManager.NotifyWillPlayPuzzle(puzzleMetadata);
				StartCoroutine(OpenGameplay(puzzleMetadata));
			};

			Action viewPuzzle = () =>
			{
				GameManager.NotifyWillViewPuzzle(puzzleMetadata);
				StartCoroutine(OpenGameplay(puzzleMetadata));
			};

			// An empty action, so tapping outside the completed alert starts neither play nor
			// view.
			Action tapOutsideAction = ()=> 
				{
					//do nothing
				};
		
			// Only Completed is checked: completed puzzles get the play-again or view alert, every
			// other puzzle plays at once.
			if (puzzleMetadata.Completed)
			{
				ShowHUD(PuzzleAlreadyCompletedHUDOptions.Make(playPuzzle, viewPuzzle, tapOutsideAction));
			}
			else // Ignore the already played state.
			{
				playPuzzle();
			}
		}

		IEnumerator OpenGameplay(ICrosswordPuzzleMetadata puzzleMetadata)
		{
			var title = Localization.Get("Loading", true);
			var message = GameplayBase.MakeLoadingPuzzleMessage(puzzleMetadata.Title);
			var loadHUD = CrosswordHUDHelper.ShowLoadPuzzleFullscreenHUD(UIRoot.gameObject, LoadPuzzleFullscreenHUDPrefab, title, message);

			yield return new WaitForSeconds(1.2f);

			var gameplayLoadOp = SceneManager.OpenSceneAsync(CrosswordScene.Gameplay, false);
			// Activation is held back, so the scene loads in the background but is not shown until
			// onReadyToOpenGameplay sets this to true.
			gameplayLoadOp.allowSceneActivation = false;

			// Unity stops a load with activation disabled at progress 0.9, so reaching 0.9 means
			// the scene is loaded and waiting.
			yield return new WaitWhile(()=> 
				{
					return gameplayLoadOp.progress < .9f;
				});

			loadHUD.Dismiss();

			// Waits for the dismissal to finish, so the preface use case starts only after the
			// loading HUD is gone.
			yield return new WaitWhile(() =>
				{
					return !loadHUD.WasDismissed;
				});

			Action onReadyToOpenGameplay = ()=>
				{
					gameplayLoadOp.allowSceneActivation = true;
				};

			// The gameplay scene activates only when the use case invokes this callback, after
			// whatever remove-ads preface flow it runs.
			removeAdsPrefaceUseCase.Start(onReadyToOpenGameplay);
		}

		void AssignPuzzleMetadatasExtras(IPackMetadata pack)
		{
			var shape = pack.Shape;
			foreach (var puzzleMetadata in pack.PuzzleMetadatas)
			{
				puzzleMetadata.Extra.Shape = shape;
			}
		}

		private IPackMetadata currentPack
		{
			get
			{
				return GameManager.CurrentPack;
			}
		}

		private void ShowRemoveAdsPrefaceHUD(IProduct removeAdsProduct, Action removeAdsSkipped, Action removeAdsClicked)
		{
			var hud = CrosswordHUDHelper.ShowRemoveAdsPrefaceHUD(UIRoot.gameObject, RemoveAdsPrefaceHUDPrefab, removeAdsProduct.Price);

			// Dismissing the preface HUD counts as skipping, and the buy button reports a click;
			// both callbacks go through InvokeSafely.
			hud.WillDismiss += (object sender, EventArgs e) => 
				{
					ActionExtensions.InvokeSafely(removeAdsSkipped);
				};

			hud.BtBuyClicked += (object sender, EventArgs e) => 
				{
					ActionExtensions.InvokeSafely(removeAdsClicked);
				};

			Analytics.LogScreen("RemoveAdsPreface");
		}

		#region BaseSceneBehaviour overrides
		protected override void MakeUseCases()
		{
			var appSettings = CrosswordContextBase.AppSettingsListener;
			var appSession = CrosswordContextBase.AppLifecycleManager.Session;
			var userProductsManager = GameManager.UserProductsManager;
			var statistics = CrosswordContextBase.CrosswordGameStatistics;
			var audioManager = CrosswordContextBase.AudioManager;

			// The scene itself is passed as the output port, so the use case's HUD requests come
			// back to the methods below.
			removeAdsPrefaceUseCase = new CrosswordBase.UseCases.RemoveAdsPreface.Impl.RemoveAdsPrefaceUseCase(appSettings, appSession, AdsManager, userProductsManager, statistics, audioManager, this);
		}

		protected override void ReleaseUseCases()
		{
			removeAdsPrefaceUseCase = null;
		}

		protected override void RegisterForUseCasesEvents()
		{
			removeAdsPrefaceUseCase.RegisterForEvents();
		}

		protected override void UnregisterForUseCasesEvents()
		{
			removeAdsPrefaceUseCase.UnregisterForEvents();
		}
		#endregion

		#region IRemoveAdsPrefaceUseCaseOutputPort
		public void ShowActivityIndicatorHUD()
		{
			PerformActionOnMainThread(()=>
				{
					ShowSpinnerHUD();
				});
		}

		public void HideActivityIndicatorHUD()
		{
			PerformActionOnMainThread(HideSpinnerHUD);
		}

		public void ShowRemoveAdsPreface(IProduct removeAdsProduct, Action removeAdsSkipped, Action removeAdsClicked)
		{
			ShowRemoveAdsPrefaceHUD(removeAdsProduct, removeAdsSkipped, removeAdsClicked);
		}
		#endregion

		/// <summary>
		/// Success calls onDone at once with no message, while the failure case below hands onDone
		/// to a localized OK HUD.
		/// </summary>
		public void ShowRemoveAdsPurchaseSuccessMesssage(Action onDone)
		{
			onDone.InvokeSafely();
		}

		public void ShowRemoveAdsPurchaseFailureMesssage(Action onDone)
		{
			ShowOkHUD(Localization.Get("FailedToPurchaseProduct", true), onDone);
		}
	}
}

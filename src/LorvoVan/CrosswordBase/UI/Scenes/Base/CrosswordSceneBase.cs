/*
 * Shared base for crossword scenes. It supplies the HUD framework's required pieces from the
 * scene's CrosswordContextBase and blocks scene input while fullscreen ads are up. Enabling
 * subscribes to the ads manager's fullscreen Shown and Hidden events, which disable and re-enable
 * scene UI interaction. Disabling unsubscribes, except while the application is quitting. Most
 * service properties read through the lazily found context, so that object must exist in the scene
 * before any of them is used.
 */
using System;
using QuaneLio.Common.Context;
using Brametor.Common.Ads.API;
using LorvoVan.CrosswordBase.Context;
using Brametor.Common.Scenes;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UI.HUDs.Impl;
using LorvoVan.CrosswordBase.Audio;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Scenes.Impl;
using LorvoVan.CrosswordBase.UI.HUDs;
using Brametor.Common.Analytics.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Scenes.Base
{
	public abstract class CrosswordSceneBase : HUDSceneBase
	{
		protected override void Awake()
		{
			base.Awake();
		}
		
		protected override void OnEnable()
		{
			base.OnEnable();
			
			RegisterForFullscreenAdsEvents();
		}
		
		protected override void OnDisable()
		{
			// Unsubscribing is skipped while quitting, but base.OnDisable still runs last.
			if (!GameContext.IsApplicationQuitting)
			{
				UnregisterForFullscreenAdsEvents();
			}
			
			base.OnDisable();
		}
		
		#region From abstract HUDSceneBase Class
		
		/// <summary>
		/// HUDHelper_New and CrosswordHUDHelper return the same context object, typed here for
		/// crossword-specific use.
		/// </summary>
		protected override HUDHelper HUDHelper_New
		{
			get { return CrosswordHUDHelper; }
		}
		
		protected CrosswordHUDHelper CrosswordHUDHelper
		{
			get { return CrosswordContextBase.HUDHelper_New; }
		}
		
		protected override string OkText
		{
			get { return Localization.Get("Ok", true); }
		}
		
		protected override string YesText
		{
			get { return Localization.Get("Yes", true); }
		}
		
		protected override string NoText
		{
			get { return Localization.Get("No", true); }
		}
		
		public override IHUDManager HUDManager_New
		{
			get
			{
				return CrosswordContextBase.HUDManager_New;
			}
		}
		
		protected override bool IsLandscape
		{
			get
			{
				return CrosswordContextBase.IsLandscape;
			}
		}
		
		protected override IAdBackButtonHandler AdBackButtonHandler
		{
			get
			{
				return AdsManager;
			}
		}
		
		#endregion
		
		void RegisterForFullscreenAdsEvents()
		{
			var fullscreenAdVisibility = AdsManager.FullscreenAdVisibility;
			fullscreenAdVisibility.Shown += HandleFullscreenAdPresented;
			fullscreenAdVisibility.Hidden += HandleFullscreenAdDismissed;
		}
		
		void UnregisterForFullscreenAdsEvents()
		{
			var fullscreenAdVisibility = AdsManager.FullscreenAdVisibility;
			fullscreenAdVisibility.Shown -= HandleFullscreenAdPresented;
			fullscreenAdVisibility.Hidden -= HandleFullscreenAdDismissed;
		}

		void HandleFullscreenAdPresented(object sender, EventArgs e)
		{
			DisableSceneUIInteraction();
		}

		void HandleFullscreenAdDismissed(object sender, EventArgs e)
		{
			EnableSceneUIInteraction();
		}
		
		#region Crossword Scene Deps
		
		private CrosswordContextBase _crosswordContextBase;
		/// <summary>
		/// Found with FindObjectOfType on first use and cached. If none is found, the field stays
		/// null, so the next access searches again and properties that read through it throw.
		/// </summary>
		protected CrosswordContextBase CrosswordContextBase
		{
			get
			{
				if (_crosswordContextBase == null)
				{
					_crosswordContextBase = FindObjectOfType<CrosswordContextBase>();
				}
	
				return _crosswordContextBase;
			}
		}
		
		private static System.Random _random;
		/// <summary>
		/// A single generator, held in the static field, is shared by every scene subclass and
		/// created on first access, so scenes do not each create their own.
		/// </summary>
		protected static System.Random Random
		{
			get
			{
				if (_random == null)
				{
					_random = new System.Random();
				}
				
				return _random;
			}
		}
		
		protected CrosswordAudioManager AudioManager
		{
			get { return CrosswordContextBase.AudioManager; }
		}
		
		protected IGameManager GameManager
		{
			get { return CrosswordContextBase.GameManager; }
		}
		
		protected SceneManager SceneManager
		{
			get { return CrosswordContextBase.SceneManager; }
		}
		
		protected IAnalytics Analytics
		{
			get { return CrosswordContextBase.Analytics; }
		}
		
		#endregion
	}
}

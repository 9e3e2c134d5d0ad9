/*
 * Base game context for the crossword apps. In Awake it builds the scene manager, statistics, HUD
 * helper and app-settings listener; in Start it asks the subclass for the game manager, so
 * GameManager stays null until Start has run. Subclasses supply the UI language manager, game
 * manager and HUD helper through the abstract members. This class fixes portrait orientation,
 * requires a CrosswordAudioManager in the scene and lists the analytics services.
 */
using System;
using System.Collections.Generic;
using QuaneLio.Common.Context;
using Brametor.Common.Analytics.API;
using Brametor.Common.Settings.API;
using Brametor.Common.Settings.Impl;
using Brametor.Common.Settings.Impl.Http;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UI.HUDs.Impl;
using LorvoVan.CrosswordBase.Audio;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Scenes.Impl;
using LorvoVan.CrosswordBase.Statistics.API;
using LorvoVan.CrosswordBase.Statistics.Impl;
using LorvoVan.CrosswordBase.UI.HUDs;
using LorvoVan.CrosswordBase.UI.Language;
using Braralor.Common.Analytics.OneSignalPush.Impl;
using Brametor.Common.Analytics.Google.Impl;
using Brametor.Common.Analytics.Unity.Impl;
using Brametor.Common.Audio.Impl;

namespace LorvoVan.CrosswordBase.Context
{
	public abstract class CrosswordContextBase : GameContext
	{
		public abstract IUILanguageManager UILanguageManager { get; protected set; }

		private CrosswordGameStatistics _crosswordGameStatistics;

		protected CrosswordContextBase()
		{
		}

		protected abstract IGameManager MakeGameManager();

		protected abstract CrosswordHUDHelper MakeHUDHelper_New();

		public override void Awake()
		{
			base.Awake();

			// SceneManager receives IsLandscape as it stands at this moment;
			// SetupScreenOrientation below only ever sets it to false.
			SceneManager = new SceneManager(IsLandscape);
			_crosswordGameStatistics = new CrosswordGameStatistics();
			HUDHelper_New = MakeHUDHelper_New();

			// App settings are always requested from the live environment, keyed by the
			// application number.
			Ambient ambient = Ambient.Live;
			HTTPAppSettingsRequestFactory httpAppSettingsRequestFactory = new HTTPAppSettingsRequestFactory(
				Application.AppNumber, ambient);

			AppSettingsListener = new AppSettingsListener(AppLifecycleManager, httpAppSettingsRequestFactory);

		}

		public override void Start()
		{
			base.Start();

			GameManager = MakeGameManager();
		}

		protected override void SetupScreenOrientation()
		{
			IsLandscape = false;
		}

		protected override AudioManagerBase MakeAudioManager()
		{
			// The audio manager is looked up among existing scene objects rather than created, and
			// is stored in AudioManager as well as returned.
			AudioManager = UnityEngine.Object.FindObjectOfType<CrosswordAudioManager>();
			if (AudioManager == null)
			{
				throw new ArgumentNullException("CrosswordAudioManager");
			}

			return AudioManager;
		}

		protected override IHUDManager MakeHUDManager_New()
		{
			return new HUDManager();
		}

		protected override IList<IAnalytics> AnalyticsServices
		{
			get 
			{
				// A new list with new wrapper instances is built on every read, so repeated reads
				// never share instances.
				return new List<IAnalytics> {new UnityAnalytics(), new GoogleAnalytics(), new OneSignalWrapper()};
			}
		}

		// CrosswordContextBase
		public bool IsLandscape { get; private set; }
		public CrosswordAudioManager AudioManager { get; private set; }
		public IGameManager GameManager { get; private set; }
		public IAppSettingsListener AppSettingsListener { get; private set; }
		public ICrosswordGameStatistics CrosswordGameStatistics { get { return _crosswordGameStatistics; } }
		public SceneManager SceneManager { get; private set; }
		public CrosswordHUDHelper HUDHelper_New { get; private set; }
	}
}

/*
 * Runs the in-game settings panel. Init hands it a GameplaySettingsHUDSetup, which supplies the
 * starting values and also receives the player's changes. Awake reads that object, so Init must
 * have run first. Each toggle handler writes the new value into the setup and raises its event
 * only when the value differs. Two pickers step through lists of look-up sources and gameplay
 * appearances with wraparound, and Update shows the current choice every frame. When IsReadonly is
 * set, Awake fills in only the title and author, and Update leaves the picker labels alone.
 */
using System;
using System.Collections.Generic;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UI.HUDs.Impl;
using LorvoVan.CrosswordBase.Model.Appearance.API;
using LorvoVan.CrosswordBase.Model.LookUp.API;

namespace LorvoVan.CrosswordBase.UI.HUDs
{
    public class  GameplaySettingsHUD : HUD
    {
        public UILabel LbPuzzleTitle;
        public UILabel LbPuzzleAuthor;
        public UIToggle TgSounds;
        public UIToggle TgCellAnimations;
        public UIToggle TgShowClock;
        public UIToggle TgShowAnswerLength;
        public UIToggle TgLockCorrectWords;
        public UIToggle TgSkipFilledCells;
        public UILabel LbLookupSourceValue;
        public UILabel LbGameplayAppearanceValue;

        /// <summary>
        /// A shared reference, not a copy. Every change the panel makes is visible to whoever built
        /// the setup.
        /// </summary>
        GameplaySettingsHUDSetup Settings;

        public event EventHandler BtCloseClicked;
        public event EventHandler BtMenuClicked;
        public event EventHandler BtInstructionsClicked;
        public event EventHandler<ToggleGameSettingsEventArgs> SoundsValueChanged;
        public event EventHandler<ToggleGameSettingsEventArgs> CellAnimationsValueChanged;
        public event EventHandler<ToggleGameSettingsEventArgs> ShowClockValueChanged;
        public event EventHandler<ToggleGameSettingsEventArgs> ShowAnswerLengthValueChanged;
        public event EventHandler<ToggleGameSettingsEventArgs> LockCorrectWordsValueChanged;
        public event EventHandler<ToggleGameSettingsEventArgs> SkipFilledCellsValueChanged;
        public event EventHandler<LookUpSourceEventArgs> UserPreferredLookUpSourceChanged;
        public event EventHandler<GameplayAppearanceEventArgs> UserPreferredGameplayAppearanceChanged;

		public void Init(HUDSetup hudSetup, GameplaySettingsHUDSetup settings)
        {
            // Base Init runs before Settings is stored. Settings must be set before Awake
            // dereferences it.
            Init(hudSetup);
            Settings = settings;
        }
	    
	    public override void OnBackButtonPressed()
	    {
	        // The back button takes the same path as a tap outside the panel.
	        HandleTapOutside();
	    }

	    public override void OnMenuButtonPressed()
	    {
	    }
	    
        protected virtual void OnBtCloseClicked(EventArgs e)
		{
			var handler = BtCloseClicked;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnBtMenuClicked(EventArgs e)
        {
            var handler = BtMenuClicked;
            if (handler != null)
                handler(this, e);
        }

		protected virtual void OnBtInstructionsClicked(EventArgs e)
		{
			var handler = BtInstructionsClicked;
			if (handler != null)
				handler(this, e);
		}

        protected virtual void OnSoundsValueChanged(ToggleGameSettingsEventArgs e)
        {
            var handler = SoundsValueChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnCellAnimationsValueChanged(ToggleGameSettingsEventArgs e)
        {
            var handler = CellAnimationsValueChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnShowClockValueChanged(ToggleGameSettingsEventArgs e)
        {
            var handler = ShowClockValueChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnShowAnswerLengthValueChanged(ToggleGameSettingsEventArgs e)
        {
            var handler = ShowAnswerLengthValueChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnLockCorrectWordsValueChanged(ToggleGameSettingsEventArgs e)
        {
            var handler = LockCorrectWordsValueChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnSkipFilledCellsValueChanged(ToggleGameSettingsEventArgs e)
        {
            var handler = SkipFilledCellsValueChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnUserPreferredLookUpSourceChanged(LookUpSourceEventArgs e)
        {
            var handler = UserPreferredLookUpSourceChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnUserPreferredGameplayAppearanceChanged(GameplayAppearanceEventArgs e)
        {
            var handler = UserPreferredGameplayAppearanceChanged;
            if (handler != null)
                handler(this, e);
        }

		protected override void Awake()
        {
            base.Awake();
            LbPuzzleTitle.text = Settings.PuzzleTitle;
            LbPuzzleAuthor.text = Settings.PuzzleAuthor;
            // In read-only mode the toggles keep their prefab values and both picker indices stay
            // at 0.
            if (!Settings.IsReadonly)
            {
                // If the toggles report these assignments back through the Handle* methods, the
                // equality check there makes them no-ops, so no events fire at startup.
                TgSounds.value = Settings.Sounds;
                TgCellAnimations.value = Settings.CellAnimations;
                TgShowClock.value = Settings.ShowClock;
                TgShowAnswerLength.value = Settings.ShowAnswerLength;
                TgLockCorrectWords.value = Settings.LockCorrectWords;
                TgSkipFilledCells.value = Settings.SkipFilledCells;
                // IndexOf gives -1 when the preferred entry is not in the list. Next then moves to
                // 0, while Previous goes to -2 and wraps to Count-1.
                currentLookUpSourceIndex = LookUpSources.IndexOf(UserPreferredLookUpSource);
                currentGameplayAppearanceIndex = GameplayAppearances.IndexOf(UserPreferredGameplayAppearance);
            }
        }

        protected override void Update()
        {
            base.Update();
            if (!Settings.IsReadonly)
            {
                // Refreshed every frame, so the labels follow picker changes without any explicit
                // update call.
                LbLookupSourceValue.text = UserPreferredLookUpSource.DisplayName;
                LbGameplayAppearanceValue.text = UserPreferredGameplayAppearance.DisplayName;
            }
        }

	    /// <summary>
	    /// This property and the three like it forward to Settings. Picker choices are therefore
	    /// written into the shared setup.
	    /// </summary>
	    IList<ILookUpSource> LookUpSources
	    {
            get { return Settings.LookUpSources; }
            set { Settings.LookUpSources = value; }
	    }

        ILookUpSource UserPreferredLookUpSource
	    {
            get { return Settings.UserPreferredLookUpSource; }
            set { Settings.UserPreferredLookUpSource = value; }
	    }

        private int currentLookUpSourceIndex;

        /// <summary>
        /// Steps the index with wraparound. With Count 3, index 2 plus 1 becomes 0, and index 0
        /// minus 1 becomes 2. With an empty list the index ends at 0 or -1, and the indexing in the
        /// click handlers throws.
        /// </summary>
        void UpdateLookUpSourceIndex(int step)
        {
            currentLookUpSourceIndex += step;
            if (currentLookUpSourceIndex < 0) currentLookUpSourceIndex = LookUpSources.Count - 1;
            else if (currentLookUpSourceIndex >= LookUpSources.Count) currentLookUpSourceIndex = 0;
        }

        IList<IGameplayAppearance> GameplayAppearances
        {
            get { return Settings.GameplayAppearances; }
            set { Settings.GameplayAppearances = value; }
        }

        IGameplayAppearance UserPreferredGameplayAppearance
        {
            get { return Settings.UserPreferredGameplayAppearance; }
            set { Settings.UserPreferredGameplayAppearance = value; }
        }

        private int currentGameplayAppearanceIndex;

        /// <summary>
        /// Same wraparound rule as the look-up source index, applied to the appearance list.
        /// </summary>
        void UpdateGameplayAppearanceIndex(int step)
        {
            currentGameplayAppearanceIndex += step;
            if (currentGameplayAppearanceIndex < 0) currentGameplayAppearanceIndex = GameplayAppearances.Count - 1;
            else if (currentGameplayAppearanceIndex >= GameplayAppearances.Count) currentGameplayAppearanceIndex = 0;
        }

        public void HandleBtCloseClicked()
		{
			OnBtCloseClicked(EventArgs.Empty);
		}

        public void HandleBtMenuClicked()
        {
            OnBtMenuClicked(EventArgs.Empty);
        }

		public void HandleBtInstructionsClicked()
		{
			OnBtInstructionsClicked(EventArgs.Empty);
		}

        public void HandleToggleSoundsValueChanged(bool value)
        {
            // The equality check keeps assignments of an unchanged value from raising events. The
            // other five toggle handlers repeat this pattern.
            if (value != Settings.Sounds)
            {
                Settings.Sounds = value;
                OnSoundsValueChanged(new ToggleGameSettingsEventArgs(value));
            }
        }

        public void HandleToggleCellAnimationsValueChanged(bool value)
        {
            if (value != Settings.CellAnimations)
            {
                Settings.CellAnimations = value;
                OnCellAnimationsValueChanged(new ToggleGameSettingsEventArgs(value));
            }
        }

        public void HandleToggleShowClockValueChanged(bool value)
        {
            if (value != Settings.ShowClock)
            {
                Settings.ShowClock = value;
                OnShowClockValueChanged(new ToggleGameSettingsEventArgs(value));
            }
        }

        public void HandleToggleShowAnswerLengthValueChanged(bool value)
        {
            if (value != Settings.ShowAnswerLength)
            {
                Settings.ShowAnswerLength = value;
                OnShowAnswerLengthValueChanged(new ToggleGameSettingsEventArgs(value));
            }
        }

        public void HandleToggleLockCorrectWordsValueChanged(bool value)
        {
            if (value != Settings.LockCorrectWords)
            {
                Settings.LockCorrectWords = value;
                OnLockCorrectWordsValueChanged(new ToggleGameSettingsEventArgs(value));
            }
        }

        public void HandleToggleSkipFilledCellsValueChanged(bool value)
        {
            if (value != Settings.SkipFilledCells)
            {
                Settings.SkipFilledCells = value;
                OnSkipFilledCellsValueChanged(new ToggleGameSettingsEventArgs(value));
            }
        }
        
        public void HandleBtPreviousLookupSourceClicked()
        {
            // Step the index, store the new source in Settings, then raise the event with it.
            // Listeners and the Update label both see the new choice.
            UpdateLookUpSourceIndex(-1);
            UserPreferredLookUpSource = LookUpSources[currentLookUpSourceIndex];
            OnUserPreferredLookUpSourceChanged(new LookUpSourceEventArgs(UserPreferredLookUpSource));
        }
        
        public void HandleBtNextLookupSourceClicked()
        {
            UpdateLookUpSourceIndex(1);
            UserPreferredLookUpSource = LookUpSources[currentLookUpSourceIndex];
            OnUserPreferredLookUpSourceChanged(new LookUpSourceEventArgs(UserPreferredLookUpSource));
        }

        public void HandleBtPreviousGameplayAppearanceClicked()
        {
            // Same order as the look-up source picker: step, store, raise.
            UpdateGameplayAppearanceIndex(-1);
            UserPreferredGameplayAppearance = GameplayAppearances[currentGameplayAppearanceIndex];
            OnUserPreferredGameplayAppearanceChanged(new GameplayAppearanceEventArgs(UserPreferredGameplayAppearance));
        }

        public void HandleBtNextGameplayAppearanceClicked()
        {
            UpdateGameplayAppearanceIndex(1);
            UserPreferredGameplayAppearance = GameplayAppearances[currentGameplayAppearanceIndex];
            OnUserPreferredGameplayAppearanceChanged(new GameplayAppearanceEventArgs(UserPreferredGameplayAppearance));
        }
    }

    /// <summary>
    /// Plain data that the caller fills before Init. The HUD then writes the player's toggle values
    /// and picker choices back into these fields.
    /// </summary>
    public class GameplaySettingsHUDSetup
    {
        /// <summary>
        /// When true, Awake and Update skip the toggles and picker labels. The toggle and picker
        /// handlers still write to the setup if invoked.
        /// </summary>
        public bool IsReadonly;
        public string PuzzleTitle;
        public string PuzzleAuthor;
        public bool Sounds;
        public bool CellAnimations;
        public bool ShowClock;
        public bool ShowAnswerLength;
        public bool LockCorrectWords;
        public bool SkipFilledCells;
        public IList<ILookUpSource> LookUpSources;
        public ILookUpSource UserPreferredLookUpSource;
        public IList<IGameplayAppearance> GameplayAppearances;
        public IGameplayAppearance UserPreferredGameplayAppearance;
    }

    /// <summary>
    /// Carries the toggle's new state. The readonly field fixes it at construction.
    /// </summary>
    public class ToggleGameSettingsEventArgs: EventArgs
    {
        public readonly bool Value;
        public ToggleGameSettingsEventArgs(bool value)
        {
            Value = value;
        }
    }

    public class LookUpSourceEventArgs: EventArgs
    {
        public readonly ILookUpSource Value;
        public LookUpSourceEventArgs(ILookUpSource value)
        {
            Value = value;
        }
    }

    public class GameplayAppearanceEventArgs: EventArgs
    {
        public readonly IGameplayAppearance Value;
        public GameplayAppearanceEventArgs(IGameplayAppearance value)
        {
            Value = value;
        }
    }

}

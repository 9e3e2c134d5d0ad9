using System;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.UI.Appearance;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Entities.Cells
{
	/// <summary>
	/// Represents a UI white square cell, as in one that holds a reference to a model cell.
	/// </summary>
	public class UIWhiteSquareCell : UIGridCell
	{
		/// <summary>
		/// Backing field for the <see cref="StateAnimationEnabled"/> property.
		/// </summary>
		private bool _stateAnimationEnabled;
		/// <summary>
		/// Backing field for the <see cref="GameWhiteSquareCell"/> property.
		/// </summary>
		private IGameWhiteSquareCell _gameWhiteSquareCell;

		/// <summary>
		/// Animation to use when fading out this cell.
		/// </summary>
		private TweenAlpha fadeOutAnimation;

		/// <summary>
		/// Store the callback for when <see cref="TweenScaleStateAnimationOverlay" /> finishes.
		/// </summary>
		private EventDelegate tweenScaleStateAnimationFinished;

		/// <summary>
		/// The value by which to offset widgets depth when they're raised to the front.
		/// </summary>
		private const int onFrontDepthOffset = 10;

		/// <summary>
		/// The background fill element sprite.
		/// </summary>
		public UISprite SpBackground;
		/// <summary>
		/// The letter label, which is used to display the player's letter input for this cell.
		/// </summary>
		public UILabel LbLetter;
		/// <summary>
		/// The number label, which is optionally used to display the clue number associated with this cell.
		/// </summary>
		public UILabel LbNumber;
		/// <summary>
		/// The sprite used to display the revealed tag at the top left corner of this cell.
		/// </summary>
		public UISprite SpRevealed;
		/// <summary>
		/// The sprite used to display this cell's current highlight state, which can be none,
		/// highlighted from active across entry, highlighted from active down entry or selected.
		/// This element can be hidden if need be.
		/// </summary>
		public UISprite SpHighlightOverlay;
		/// <summary>
		/// The sprite used exclusively for playing state (as in cell entry state) animations.
		/// This element can be hidden if need be.
		/// </summary>
		public UISprite SpCellStateAnimationOverlay;
		/// <summary>
		/// The UI container element that will receive the size and anchor
		/// settings from the actual entity composition component that'll use this cell prefab.
		/// </summary>
		public UIWidget ContentsContainer;
		/// <summary>
		/// The box collider that stablishes the clickable region for this cell.
		/// Must be resized upon setting size on <see cref="ContentsContainer"/>.
		/// </summary>
		public BoxCollider BoxCollider;
		/// <summary>
		/// Animation responsible for scaling this cell elements when selected.
		/// </summary>
		public TweenScale TweenScaleSeletion;
		/// <summary>
		/// Animation responsible for playing the scale part of the state animation.
		/// </summary>
		public TweenScale TweenScaleStateAnimationOverlay;
		/// <summary>
		/// Animation responsible for playing the color part of the state animation.
		/// </summary>
		public TweenColor TweenColorStateAnimationOverlay;
		/// <summary>
		/// Animation curve used for playing the fade out animation.
		/// </summary>
		public AnimationCurve FadeOutAnimationCurve;
		/// <summary>
		/// Regular font to use when displaying the letter.
		/// </summary>
		public Font FontDefault;
		/// <summary>
		/// Font to use when displaying the letter with incorrect feedback.
		/// </summary>
		public Font FontError;
		/// <summary>
		/// The appearance settings for this cell.
		/// </summary>
		public UIWhiteSquareCellAppearance Appearance;

		/// <summary>
		/// Clearing the game cell unsubscribes every model event, so a disabled cell stops reacting
		/// to the model.
		/// </summary>
		private void OnDisable()
		{
			GameWhiteSquareCell = null;
		}

		private void Awake()
		{
			// One delegate instance is kept so that the callback removed in
			// HandleTweenScaleStateAnimationFinished is the same one PerformBounceHaloAnimation
			// added.
			tweenScaleStateAnimationFinished = new EventDelegate(HandleTweenScaleStateAnimationFinished);
		}


		/// <summary>
		/// Event to broadcast taps on the cell.
		/// </summary>
		public event EventHandler Tapped;

		protected virtual void OnTapped(EventArgs e)
		{
			EventHandler handler = Tapped;
			if (handler != null) handler(this, e);
		}


		/// <summary>
		/// Prepares this UI cell entity to be used towards rendering and playing corresponding game white square cell moves in the crossword grid view.
		/// This method must be called before rendering is done.
		/// </summary>
		/// <param name="row">The row at which the white square grid cell will be placed in the crossword grid.</param>
		/// <param name="column">The column at which the white square grid cell will be placed in the crossword grid.</param>
		/// <param name="gameWSCell">The <see cref="IGameWhiteSquareCell"/> instance associated with this cell.</param>
		/// <param name="cellLayout">Cell layout dimensions object.</param>
		/// <param name="contentsContainerSize">The size to be used by the main cell elements container.</param>
		public void Init(int row, int column, IGameWhiteSquareCell gameWSCell, UIWhiteSquareCellLayout cellLayout, Vector3 contentsContainerSize)
		{
			Row = row;
			Column = column;

			// Assigning the game cell subscribes to its events, sets the number and refreshes the
			// state, all before the layout fonts and container size below are applied.
			GameWhiteSquareCell = gameWSCell;
			InitializeImmutableProperties(cellLayout);
			SetContentsContainerSize(contentsContainerSize);
		}

		/// <summary>
		/// This picks font sizes and the selection scale per grid size: bigger grids get smaller
		/// text and a larger selection bounce. The match is exact and case-sensitive, and any other
		/// string keeps the initial values; for example, "11x11" gives letter 138, number 54 and
		/// scale 1.05.
		/// </summary>
		public static UIWhiteSquareCellLayout MakeCellLayout(string puzzleSize)
		{
			var letterFontSize = 138;
			var numberFontSize = 54;
			var selectionScaleFactor = 1.05f;

			if (string.Equals(puzzleSize, "5x5"))
			{
				letterFontSize = 138;
				numberFontSize = 54;
				selectionScaleFactor = 1.01f;
			}
			else if (string.Equals(puzzleSize, "7x7"))
			{
				letterFontSize = 108;
				numberFontSize = 42;
				selectionScaleFactor = 1.025f;
			}
			else if (string.Equals(puzzleSize, "9x9"))
			{
				letterFontSize = 96;
				numberFontSize = 36;
				selectionScaleFactor = 1.05f;
			}
			else if (string.Equals(puzzleSize, "13x13"))
			{
				// For example, "13x13" yields letter 64, number 25 and a SelectionScale of (1.08,
				// 1.08, 1).
				letterFontSize = 64;
				numberFontSize = 25;
				selectionScaleFactor = 1.08f;
			}
			else if (string.Equals(puzzleSize, "15x15"))
			{
				letterFontSize = 58;
				numberFontSize = 23;
				selectionScaleFactor = 1.1f;
			}

			return new UIWhiteSquareCellLayout
			{
				LetterFontSize = letterFontSize,
				NumberFontSize = numberFontSize,
				SelectionScale = new Vector3(selectionScaleFactor, selectionScaleFactor, 1f)
			};
		}

		/// <summary>
		/// Whether state animations are played by this cell.
		/// </summary>
		public bool StateAnimationEnabled
		{
			get { return _stateAnimationEnabled; }
			set
			{
				if (value != _stateAnimationEnabled)
				{
					_stateAnimationEnabled = value;
				}
			}
		}

		/// <summary>
		/// Makes this cell entity to refresh its state according to the state of the associated <see cref="IGameWhiteSquareCell"/>.
		/// </summary>
		public void UpdateState()
		{
			// Passing the current state as both previous and current refreshes the background and
			// overlay without touching widget depth, which only changes on a real transition.
			UpdateCellNavigationState(currentNavigationState, currentNavigationState);
			UpdateCellValueState();
			UpdateCellSelectionState();
			UpdateLetter();
			UpdateRevealedTag();
		}

		public void HandleTap()
		{
			OnTapped(EventArgs.Empty);
		}

		/// <summary>
		/// Makes this cell entity to animate a fade out, usually from displaying incorrect feedback to no feedback.
		/// </summary>
		/// <param name="duration">The duration of the fade out animation.</param>
		public void PerformFadeOutAnimation(float duration)
		{
			// Create fade out animation if need be:
			if (fadeOutAnimation == null)
			{
				// The tween is created lazily on the first fade and reused afterwards; it ends at
				// 0.2 alpha, so the cell stays faintly visible.
				fadeOutAnimation = gameObject.AddComponent<TweenAlpha>();
				fadeOutAnimation.animationCurve = FadeOutAnimationCurve;
				fadeOutAnimation.from = 1f;
				fadeOutAnimation.to = 0.2f;
			}

			// Update properties and start animation:
			fadeOutAnimation.duration = duration;
			// Restarting from the beginning makes a repeated call fade again from full alpha, even
			// in the middle of a fade.
			fadeOutAnimation.ResetToBeginning();
			fadeOutAnimation.PlayForward();
		}

		/// <summary>
		/// The <see cref="IGameWhiteSquareCell"/> object associated with this cell.
		/// </summary>
		public IGameWhiteSquareCell GameWhiteSquareCell
		{
			get
			{
				return _gameWhiteSquareCell;
			}
			private set
			{
				// Unsubscribe from the previous cell before replacing it; otherwise the old cell
				// keeps driving this UI.
				UnregisterForEvents();
				_gameWhiteSquareCell = value;

				// A null cell leaves the widgets as they were; only a non-null cell refreshes
				// them.
				if (_gameWhiteSquareCell != null)
				{
					RegisterForEvents();
					SetCellNumber();
					UpdateState();
				}
			}
		}

		/// <summary>
		/// Sets the companion <see cref="BoxCollider"/> object and <see cref="ContentsContainer"/> element sizes.
		/// </summary>
		/// <param name="size"></param>
		private void SetContentsContainerSize(Vector3 size)
		{
			// Width and height are truncated to whole pixels while the collider keeps the exact
			// size; for example, a width of 80.7 gives a widget of 80 and a collider of 80.7.
			ContentsContainer.width = (int)size.x;
			ContentsContainer.height = (int)size.y;
			BoxCollider.size = size;
		}

		/// <summary>
		/// Called by the <see cref="Init(int,int,IGameWhiteSquareCell,UIWhiteSquareCellLayout,Vector3)"/> method.
		/// </summary>
		private void InitializeImmutableProperties(UIWhiteSquareCellLayout cellLayout)
		{
			// The gradient always holds the incorrect colours; UpdateBackground only switches
			// applyGradient on or off.
			SpBackground.gradientTop = Appearance.BackgroundIncorrectTop;
			SpBackground.gradientBottom = Appearance.BackgroundIncorrectBottom;
			LbLetter.fontSize = cellLayout.LetterFontSize;
			LbNumber.fontSize = cellLayout.NumberFontSize;
			// The selection tween scales up to the per-grid-size SelectionScale from
			// MakeCellLayout.
			TweenScaleSeletion.to = cellLayout.SelectionScale;
		}

		/// <summary>
		/// Sets the cell number label or removes it from the hierarchy if there's no number to display.
		/// </summary>
		private void SetCellNumber()
		{
			if (_gameWhiteSquareCell.Number.HasValue)
			{
				LbNumber.text = _gameWhiteSquareCell.Number.ToString();
			}
			else
			{
				// Without a number, the label object is destroyed rather than hidden, so it stays
				// gone for this instance.
				NGUITools.Destroy(LbNumber.gameObject);
			}
		}

		private void UpdateCellNavigationState(NavigationState previous, NavigationState current)
		{
			UpdateBackground();
			UpdateHighlightOverlay();

			// Depth is raised only on entering HighlightedMain and lowered only on leaving it, so
			// every raise is paired with one lowering.
			if (previous == NavigationState.HighlightedMain && current != NavigationState.HighlightedMain)
			{
				AdjustWidgetsDepthForHighlighting(false);
			}
			else if (previous != NavigationState.HighlightedMain && current == NavigationState.HighlightedMain)
			{
				AdjustWidgetsDepthForHighlighting(true);
			}
		}

		private void UpdateCellEntryState(EntryState state, EntryOrientation orientation)
		{
			// Only a transition to Correct plays an animation, and only when state animations are
			// enabled; other entry states change nothing here.
			if (state == EntryState.Correct && StateAnimationEnabled)
			{
				PerformCompletionBounceHaloAnimation(orientation);
			}
		}

		private void UpdateCellSelectionState()
		{
			UpdateHighlightOverlay();
		}

		private void UpdateCellValueState()
		{
			// This is evaluated once and passed on, so the background, letter and number all agree
			// on the same feedback state.
			bool showIncorrectFeedback = ShouldShowIncorrectFeedback;

			UpdateBackground(showIncorrectFeedback);
			UpdateLetter(showIncorrectFeedback);
			UpdateNumber(showIncorrectFeedback);

			// The error halo starts after a 1.5 second delay; see PerformErrorBounceHaloAnimation.
			if (showIncorrectFeedback && StateAnimationEnabled)
			{
				PerformErrorBounceHaloAnimation();
			}
		}

		private void UpdateBackground(bool? showIncorrectFeedback = null)
		{
			// Ensure extra parameter is informed:
			showIncorrectFeedback = showIncorrectFeedback ?? ShouldShowIncorrectFeedback;

			// Set gradient visibility:
			SpBackground.applyGradient = (bool)showIncorrectFeedback;

			// Set fill element gradient and the solid (but potentially transparent) color of the front element.
			// If we're highlighted, set the brighter color that tells the user that this is not a highlighted cell,
			// but the cell that'll receive a character if a character is entered.
			SpBackground.color = currentNavigationState == NavigationState.HighlightedMain
				? Appearance.BackgroundDefaultHighlighted : Appearance.BackgroundDefault;
		}

		private void UpdateHighlightOverlay()
		{
			// The overlay shows for any navigation state other than Default; a selected cell whose
			// state is Default shows no overlay.
			bool visible = currentNavigationState != NavigationState.Default;
			SpHighlightOverlay.gameObject.SetActive(visible);

			// Set overlay visibility, sprite and color if need be:
			if (visible)
			{
				if (currentIsSelected)
				{
					bool across = _gameWhiteSquareCell.CellNavigationStateManager.Orientation == EntryOrientation.Across;
					SpHighlightOverlay.color = across ? Appearance.SelectedAcross : Appearance.SelectedDown;
					SpHighlightOverlay.alpha = 1f;
				}
				else
				{
					Color baseColor = currentEntryOrientation == EntryOrientation.Across ?
						Appearance.HighlightAcross : Appearance.HighlightDown;
					// The main highlight is fully opaque; secondary highlighted cells use
					// Appearance.HighlightSecondaryAlpha.
					float alpha = currentNavigationState == NavigationState.HighlightedMain ?
						1f : Appearance.HighlightSecondaryAlpha;
					SpHighlightOverlay.color = baseColor;
					SpHighlightOverlay.alpha = alpha;
				}
			}
		}

		private void UpdateRevealedTag()
		{
			SpRevealed.gameObject.SetActive(_gameWhiteSquareCell.Revealed);
		}

		private void UpdateLetter(bool? showIncorrectFeedback = null)
		{
			// An empty cell hides the letter label, and its text and font are then left unchanged.
			bool visible = !_gameWhiteSquareCell.IsEmpty();
			LbLetter.gameObject.SetActive(visible);

			if (visible)
			{
				LbLetter.text = _gameWhiteSquareCell.Letter.ToString();

				// Ensure extra parameter is informed:
				showIncorrectFeedback = showIncorrectFeedback ?? ShouldShowIncorrectFeedback;

				// Set letter appearance:
				if ((bool)showIncorrectFeedback)
				{
					LbLetter.color = Appearance.LetterIncorrect;
					// Incorrect feedback swaps both the colour and the font; the default branch
					// restores both.
					LbLetter.trueTypeFont = FontError;
				}
				else
				{
					LbLetter.color = Appearance.LetterDefault;
					LbLetter.trueTypeFont = FontDefault;
				}
			}
		}

		private void UpdateNumber(bool? showIncorrectFeedback = null)
		{
			// Ensure extra parameter is informed:
			showIncorrectFeedback = showIncorrectFeedback ?? ShouldShowIncorrectFeedback;

			// Set number appearance:
			if ((bool)showIncorrectFeedback)
			{
				LbNumber.color = Appearance.NumberIncorrect;
			}
			else
			{
				LbNumber.color = Appearance.NumberDefault;
			}
		}

		private void HandleCellLetterSet(object sender, CellLetterEventArgs e)
		{
			UpdateLetter();
		}

		private void HandleCellRevealedValueChanged(object sender, EventArgs e)
		{
			UpdateRevealedTag();
		}

		private void HandleCellCleared(object sender, EventArgs e)
		{
			if (StateAnimationEnabled)
			{
				PerformClearAnimation();
			}
		}

		private void HandleNavigationStateChanged(object sender, CellNavigationStateEventArgs e)
		{
			UpdateCellNavigationState(e.Previous, e.Current);
		}

		private void HandleEntryStateChanged(object sender, CellEntryStateEventArgs e)
		{
			UpdateCellEntryState(e.State, e.Orientation);
		}

		private void HandleSelectionStateChanged(object sender, CellSelectionStateEventArgs e)
		{
			UpdateCellSelectionState();
			PerformSelectionAnimation(e.IsSelected);
		}

		private void HandleValueStateChanged(object sender, CellValueStateEventArgs e)
		{
			UpdateCellValueState();
		}

		private void RegisterForEvents()
		{
			if (_gameWhiteSquareCell != null)
			{
				// Every subscription here must have a matching removal in UnregisterForEvents, or
				// handlers stay attached to old cells.
				_gameWhiteSquareCell.LetterSet += HandleCellLetterSet;
				_gameWhiteSquareCell.RevealedValueChanged += HandleCellRevealedValueChanged;
				_gameWhiteSquareCell.Cleared += HandleCellCleared;
				_gameWhiteSquareCell.CellNavigationStateManager.Changed += HandleNavigationStateChanged;
				_gameWhiteSquareCell.CellEntryStateManager.Changed += HandleEntryStateChanged;
				_gameWhiteSquareCell.CellSelectionStateManager.Changed += HandleSelectionStateChanged;
				_gameWhiteSquareCell.CellValueStateManager.Changed += HandleValueStateChanged;
			}
		}

		private void UnregisterForEvents()
		{
			if (_gameWhiteSquareCell != null)
			{
				_gameWhiteSquareCell.LetterSet -= HandleCellLetterSet;
				_gameWhiteSquareCell.RevealedValueChanged -= HandleCellRevealedValueChanged;
				_gameWhiteSquareCell.Cleared -= HandleCellCleared;
				_gameWhiteSquareCell.CellNavigationStateManager.Changed -= HandleNavigationStateChanged;
				_gameWhiteSquareCell.CellEntryStateManager.Changed -= HandleEntryStateChanged;
				_gameWhiteSquareCell.CellSelectionStateManager.Changed -= HandleSelectionStateChanged;
				_gameWhiteSquareCell.CellValueStateManager.Changed -= HandleValueStateChanged;
			}
		}

		/// <summary>
		/// Depth is raised on select and lowered on deselect, so calls must alternate. Selection
		/// and main highlighting each add 10, so a selected main cell sits 20 above its resting
		/// depth.
		/// </summary>
		private void PerformSelectionAnimation(bool selected)
		{
			// Adjust widgets depth so our overlay doesn't get hidden by the descendant letter label:

			AdjustWidgetsDepthForSelectionAnimation(selected);

			// Play forward (to scale up) if selecting,
			// or back (to scale back to minimum) if deselecting:

			if (selected)
			{
				TweenScaleSeletion.PlayForward();
			}
			else
			{
				TweenScaleSeletion.PlayReverse();
			}
		}

		private void PerformCompletionBounceHaloAnimation(EntryOrientation completionOrientation)
		{
			// Correct-entry halo: 0.75 seconds with no delay, scaling from 1 to 1.75 toward the
			// orientation highlight colour at 0.65 alpha.
			const float duration = 0.75f;
			const float delay = 0f;
			Color initialColor = Appearance.None;
			Color baseAnimationColor = completionOrientation == EntryOrientation.Across ?
				Appearance.HighlightAcross : Appearance.HighlightDown;
			Color finalColor = new Color(baseAnimationColor.r, baseAnimationColor.g, baseAnimationColor.b, 0.65f);
			Vector3 initialScale = new Vector3(1f, 1f, 1f);
			Vector3 finalScale = new Vector3(1.75f, 1.75f, 1f);

			PerformBounceHaloAnimation(duration, delay, initialColor, finalColor,
				initialScale, finalScale);
		}

		private void PerformErrorBounceHaloAnimation()
		{
			// Error halo: it waits 1.5 seconds, then runs for 1 second, scaling from 1 to 1.5
			// toward the incorrect background colour at 0.75 alpha.
			const float duration = 1f;
			const float delay = 1.5f;
			Color initialColor = Appearance.None;
			Color baseAnimationColor = Appearance.BackgroundIncorrectBottom;
			Color finalColor = new Color(baseAnimationColor.r, baseAnimationColor.g, baseAnimationColor.b, 0.75f);
			Vector3 initialScale = new Vector3(1f, 1f, 1f);
			Vector3 finalScale = new Vector3(1.5f, 1.5f, 1f);

			PerformBounceHaloAnimation(duration, delay, initialColor, finalColor,
				initialScale, finalScale);
		}

		private void PerformBounceHaloAnimation(float duration, float delay, Color initialColor, Color finalColor, Vector3 initialScale, Vector3 finalScale)
		{
			SpCellStateAnimationOverlay.gameObject.SetActive(true);
			SpCellStateAnimationOverlay.color = initialColor;

			// The scale and colour tweens get the same duration and delay so they finish together;
			// only the scale tween's finish hides the overlay.
			TweenScaleStateAnimationOverlay.duration = duration;
			TweenScaleStateAnimationOverlay.delay = delay;
			TweenScaleStateAnimationOverlay.from = initialScale;
			TweenScaleStateAnimationOverlay.to = finalScale;
			TweenScaleStateAnimationOverlay.style = UITweener.Style.Once;

			TweenColorStateAnimationOverlay.duration = duration;
			TweenColorStateAnimationOverlay.delay = delay;
			TweenColorStateAnimationOverlay.from = initialColor;
			TweenColorStateAnimationOverlay.to = finalColor;
			TweenColorStateAnimationOverlay.style = UITweener.Style.Once;

			// The callback is added before each play and removed when it fires, so it runs once
			// per halo.
			TweenScaleStateAnimationOverlay.AddOnFinished(tweenScaleStateAnimationFinished);

			// Resetting before playing restarts a halo that is already running, such as a clear
			// right after an error.
			TweenScaleStateAnimationOverlay.ResetToBeginning();
			TweenColorStateAnimationOverlay.ResetToBeginning();

			TweenScaleStateAnimationOverlay.PlayForward();
			TweenColorStateAnimationOverlay.PlayForward();
		}

		private void PerformClearAnimation()
		{
			// Clear halo: the same colour and scale as the error halo, but with no delay and a
			// length of 1.5 seconds.
			const float duration = 1.5f;
			const float delay = 0f;
			Color initialColor = Appearance.None;
			Color baseAnimationColor = Appearance.BackgroundIncorrectBottom;
			Color finalColor = new Color(baseAnimationColor.r, baseAnimationColor.g, baseAnimationColor.b, 0.75f);
			Vector3 initialScale = new Vector3(1f, 1f, 1f);
			Vector3 finalScale = new Vector3(1.5f, 1.5f, 1f);

			PerformBounceHaloAnimation(duration, delay, initialColor, finalColor,
				initialScale, finalScale);
		}

		private void HandleTweenScaleStateAnimationFinished()
		{
			TweenScaleStateAnimationOverlay.RemoveOnFinished(tweenScaleStateAnimationFinished);
			// The overlay is fully transparent and inactive between halos, so it never lingers
			// after an animation.
			SpCellStateAnimationOverlay.color = Appearance.None;
			SpCellStateAnimationOverlay.gameObject.SetActive(false);
		}

		private void AdjustWidgetsDepthForSelectionAnimation(bool willSelect)
		{
			AdjustWidgetsDepth(willSelect, onFrontDepthOffset);
		}

		private void AdjustWidgetsDepthForHighlighting(bool willHighlight)
		{
			AdjustWidgetsDepth(willHighlight, onFrontDepthOffset);
		}

		private void AdjustWidgetsDepth(bool onFront, int baseOffset)
		{
			// Every widget moves by the same offset, which keeps their relative order; for
			// example, 10 raises each by 10 and -10 restores them.
			int offset = onFront ? baseOffset : -baseOffset;

			ContentsContainer.depth += offset;
			SpHighlightOverlay.depth += offset;
			SpBackground.depth += offset;
			LbLetter.depth += offset;
			LbNumber.depth += offset;
			SpRevealed.depth += offset;
		}

		private bool ShouldShowIncorrectFeedback
		{
			get
			{
				ValueState currentValueState = _gameWhiteSquareCell.CellValueStateManager.ValueState;
				bool incorrectValueStateFeedbackEnabled = _gameWhiteSquareCell.CellValueStateManager.IncorrectValueStateFeedbackEnabled;

				// Incorrect feedback needs both an Incorrect value state and feedback enabled on
				// the value-state manager.
				return currentValueState == ValueState.Incorrect && incorrectValueStateFeedbackEnabled;
			}
		}

		private NavigationState currentNavigationState
		{
			// These state accessors require a non-null game cell.
			get { return _gameWhiteSquareCell.CellNavigationStateManager.State; }
		}

		private EntryOrientation currentEntryOrientation
		{
			get { return _gameWhiteSquareCell.CellNavigationStateManager.Orientation; }
		}

		private bool currentIsSelected
		{
			get { return _gameWhiteSquareCell.CellSelectionStateManager.IsSelected; }
		}
	}

	/// <summary>
	/// Produced by MakeCellLayout and applied in InitializeImmutableProperties; MakeCellLayout sets
	/// the z of SelectionScale to 1.
	/// </summary>
	public class UIWhiteSquareCellLayout
	{
		public int LetterFontSize;
		public int NumberFontSize;
		public Vector3 SelectionScale;
	}
}

/*
 * Runs the end-of-puzzle screen: a congratulations word built from tiles, the puzzle's title,
 * author, time and points, then the action buttons. Show stores the gameplay info, starts each
 * letter tile's tween on a matching grid cell, sets the optional buttons and labels, and fades in.
 * Timers then chain the rest: HandleBoxShown waits before ShowPoints, which may run a bonus
 * count-up. HandlePointsShown then slides the buttons in, sets WasShown and re-enables the button
 * colliders. Button handlers only raise events, except View Puzzle, which also switches to the
 * puzzle-viewing layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brametor.Common.UI.Presenters.Base.Impl;
using Brametor.Common.UseCases.CrossPromotion.API;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.UI.Entities.Cells;
using LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Presenters
{
	public class UIPuzzleCompletedPresenter : UIPresenterBase
	{
		#region Events
		
		public event EventHandler Dismissed;
		public event EventHandler BtMenuClicked;
		public event EventHandler BtNextClicked;
		public event EventHandler BtLikeClicked;
		public event EventHandler BtInviteClicked;
		public event EventHandler BtViewPuzzleClicked;
		
		protected virtual void OnDismissed(EventArgs e)
		{
			var handler = Dismissed;
			if (handler != null) handler(this, e);
		}

		protected virtual void OnBtMenuClicked(EventArgs e)
		{
			var handler = BtMenuClicked;
			if (handler != null) handler(this, e);
		}

		protected virtual void OnBtNextClicked(EventArgs e)
		{
			var handler = BtNextClicked;
			if (handler != null) handler(this, e);
		}

		protected virtual void OnBtLikeClicked(EventArgs e)
		{
			var handler = BtLikeClicked;
			if (handler != null) handler(this, e);
		}

		protected virtual void OnBtInviteClicked(EventArgs e)
		{
			var handler = BtInviteClicked;
			if (handler != null) handler(this, e);
		}

		protected virtual void OnBtViewPuzzleClicked(EventArgs e)
		{
			var handler = BtViewPuzzleClicked;
			if (handler != null) handler(this, e);
		}

		#endregion
		
		#region Inspector Vars
		
		public TweenAlpha FadeIn;
		public TweenAlpha ScreenOverlayFadeOut;

		public TweenPosition ShowLeftButtonsContainer;
		public TweenPosition ShowRightButtonsContainer;
		public TweenPosition ShowSeePuzzleButtonContainer;
		public TweenPosition MoveBoxToBottom;

		public UIWidget CongratsContainer;
		public TweenAlpha ControlsKeyboardContainerFadeOut;
		
		public UILabel LbTime;
		public UILabel LbPoints;

		public UIWidget SeePuzzleButtonContainer;
		
		public TweenScale LbPointsTweenScale;
		
		// Puzzle Information
		public UILabel LbPuzzleTitle;
		public UILabel LbPuzzleAuthor;
		
		/// <summary>
		/// One tween per tile of the English word. Letters that occur twice have numbered fields,
		/// filled from the first and second cells of that letter's list.
		/// </summary>
		public TweenPosition Cell_C;
		public TweenPosition Cell_O1;
		public TweenPosition Cell_N1;
		public TweenPosition Cell_G;
		public TweenPosition Cell_R;
		public TweenPosition Cell_A1;
		public TweenPosition Cell_T1;
		public TweenPosition Cell_U;
		public TweenPosition Cell_L;
		public TweenPosition Cell_A2;
		public TweenPosition Cell_T2;
		public TweenPosition Cell_I;
		public TweenPosition Cell_O2;
		public TweenPosition Cell_N2;
		public TweenPosition Cell_S;
		
		/// <summary>
		/// Tiles for the Portuguese word, where only A has two tiles.
		/// </summary>
		public TweenPosition Cell_PT_P;
		public TweenPosition Cell_PT_A1;
		public TweenPosition Cell_PT_R;
		public TweenPosition Cell_PT_A2;
		public TweenPosition Cell_PT_B;
		public TweenPosition Cell_PT_E;
		public TweenPosition Cell_PT_N;
		public TweenPosition Cell_PT_S;
		
		/// <summary>
		/// Every entry needs a BoxCollider, because SetButtonsEnabled reads it without a null
		/// check.
		/// </summary>
		public UIButton[] Buttons;
		
		public UIButton BtNext;
		public UIButton BtInvite;
			
		#endregion
		
		/// <summary>
		/// Becomes true only after the slide-in delay in HandlePointsShown, not when Show is
		/// called.
		/// </summary>
		public bool WasShown { get; private set; }
		
		/// <summary>
		/// Guards ShowViewPuzzleUI so its layout change runs only once per presenter.
		/// </summary>
		private bool isViewingPuzzle = false;
		
		PuzzleGameplayInfo GameInfo;

		#region Unity Events Handling

		private void Awake()
		{
		}
		
		#endregion

		#region Presenter Interface
		
		/// <summary>
		/// GameInfo is assigned before SetInitialStatsValues, which reads it.
		/// </summary>
		public void Show(UIPuzzleCompletedPresenterOptions options, PuzzleGameplayInfo gameInfo)
		{
			GameInfo = gameInfo;
			
			gameObject.SetActive(true);
			
			SetInitialCongratulationsCellsPositions(options);
			UpdateOptionalButtonsVisibility(options);
			
			SetInitialStatsValues();

			FadeIn.PlayForward();
		}
		
		public void Dismiss()
		{
			// Zeroing the duration first makes the reverse fade instant, and the teardown below is
			// then scheduled with a delay of 0. Dismissed is raised before the object is
			// deactivated and destroyed.
			FadeIn.duration = 0.0f;
			FadeIn.PlayReverse();
			
			PerformAction(() => {
				OnDismissed(EventArgs.Empty);

				gameObject.SetActive(false);
				NGUITools.Destroy(gameObject);
			}, FadeIn.duration);
		}
		
		#endregion
		
		/// <summary>
		/// Each letter's cell list is shuffled before use, so the grid cell a tile starts from can
		/// change between runs. Languages other than English and Portuguese get no tile positions.
		/// </summary>
		void SetInitialCongratulationsCellsPositions(UIPuzzleCompletedPresenterOptions options)
		{
			// set cells positions
			var cellsByLetter = options.CongratulationsCells;
			foreach (var letterCells in cellsByLetter)
			{
				var letter = letterCells.Key;
				var cellList = letterCells.Value;
				
				cellList.Shuffle();
				
				if (options.UILanguage == Language.UILanguage.English)
				{
					SetCongratulationsCellsPosition_EN(letter, cellList);
				}
				else if (options.UILanguage == Language.UILanguage.Portuguese)
				{
					SetCongratulationsCellsPosition_PT(letter, cellList);
				}
			}
		}
		
		/// <summary>
		/// Letters are compared case-sensitively, so keys must be upper case. For "O" with cells
		/// [c5, c9] after the shuffle, Cell_O1 starts at c5 and Cell_O2 at c9. With a single cell,
		/// Cell_O2 keeps its previous from value. Letters not in the word are ignored.
		/// </summary>
		void SetCongratulationsCellsPosition_EN(string letter, IList<UIWhiteSquareCell> cellList)
		{
			if (cellList.Count > 0)
			{
				var cell1 = cellList[0];
				
				if (letter.Equals("C"))
				{
					SetCongratulationsCellPosition(Cell_C, cell1);
				}
				else if (letter.Equals("O"))
				{
					SetCongratulationsCellPosition(Cell_O1, cell1);
				}
				else if (letter.Equals("N"))
				{
					SetCongratulationsCellPosition(Cell_N1, cell1);
				}
				else if (letter.Equals("G"))
				{
					SetCongratulationsCellPosition(Cell_G, cell1);
				}
				else if (letter.Equals("R"))
				{
					SetCongratulationsCellPosition(Cell_R, cell1);
				}
				else if (letter.Equals("A"))
				{
					SetCongratulationsCellPosition(Cell_A1, cell1);
				}
				else if (letter.Equals("T"))
				{
					SetCongratulationsCellPosition(Cell_T1, cell1);
				}
				else if (letter.Equals("U"))
				{
					SetCongratulationsCellPosition(Cell_U, cell1);
				}
				else if (letter.Equals("L"))
				{
					SetCongratulationsCellPosition(Cell_L, cell1);
				}
				else if (letter.Equals("I"))
				{
					SetCongratulationsCellPosition(Cell_I, cell1);
				}
				else if (letter.Equals("S"))
				{
					SetCongratulationsCellPosition(Cell_S, cell1);
				}
				
				if (cellList.Count > 1)
				{
					var cell2 = cellList[1];
					
					if (letter.Equals("O"))
					{
						SetCongratulationsCellPosition(Cell_O2, cell2);
					}
					else if (letter.Equals("N"))
					{
						SetCongratulationsCellPosition(Cell_N2, cell2);
					}
					else if (letter.Equals("A"))
					{
						SetCongratulationsCellPosition(Cell_A2, cell2);
					}
					else if (letter.Equals("T"))
					{
						SetCongratulationsCellPosition(Cell_T2, cell2);
					}
				}
			}
		}
		
		/// <summary>
		/// Same scheme as the English version, with A the only letter mapped to two tiles.
		/// </summary>
		void SetCongratulationsCellsPosition_PT(string letter, IList<UIWhiteSquareCell> cellList)
		{
			if (cellList.Count > 0)
			{
				var cell1 = cellList[0];
				
				if (letter.Equals("P"))
				{
					SetCongratulationsCellPosition(Cell_PT_P, cell1);
				}
				else if (letter.Equals("A"))
				{
					SetCongratulationsCellPosition(Cell_PT_A1, cell1);
				}
				else if (letter.Equals("R"))
				{
					SetCongratulationsCellPosition(Cell_PT_R, cell1);
				}
				else if (letter.Equals("B"))
				{
					SetCongratulationsCellPosition(Cell_PT_B, cell1);
				}
				else if (letter.Equals("E"))
				{
					SetCongratulationsCellPosition(Cell_PT_E, cell1);
				}
				else if (letter.Equals("N"))
				{
					SetCongratulationsCellPosition(Cell_PT_N, cell1);
				}
				else if (letter.Equals("S"))
				{
					SetCongratulationsCellPosition(Cell_PT_S, cell1);
				}
				
				if (cellList.Count > 1)
				{
					var cell2 = cellList[1];
					
					if (letter.Equals("A"))
					{
						SetCongratulationsCellPosition(Cell_PT_A2, cell2);
					}
				}
			}
		}
		
		/// <summary>
		/// Moves the tile in world space onto the grid cell, then records the resulting local
		/// position as the tween's from. The tween therefore starts where the letter sits in the
		/// grid.
		/// </summary>
		void SetCongratulationsCellPosition(TweenPosition cellTweenPos, UIWhiteSquareCell srcCell)
		{
			cellTweenPos.transform.position = srcCell.transform.position;
			cellTweenPos.from = cellTweenPos.transform.localPosition;
		}
		
		void SetInitialStatsValues()
		{			
			LbPuzzleTitle.text = GameInfo.Title;
			LbPuzzleAuthor.text = GameInfo.Author;
			LbPoints.text = string.Empty;
			LbTime.text = GetFormattedTime(TimeSpan.FromMilliseconds(GameInfo.TotalTimeMs));
		}
		
		/// <summary>
		/// Hours are shown only when the TimeSpan hour component is non-zero. For example,
		/// 3,725,000 ms gives 1:02[ffffffAA]:05 and 125,000 ms gives 02[ffffffAA]:05. The markup
		/// always comes just before the seconds.
		/// </summary>
		string GetFormattedTime(TimeSpan t)
		{
			if(t.Hours > 0)
			{
				return string.Format(@"{0}:{1}[ffffffAA]:{2}", t.Hours.ToString("D1"), t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));
			}
			
			return string.Format(@"{0}[ffffffAA]:{1}", t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));
		}

		void UpdateOptionalButtonsVisibility(UIPuzzleCompletedPresenterOptions options)
		{
			BtNext.gameObject.SetActive(options.ShowBtNext);
			BtInvite.gameObject.SetActive(options.ShowBtInvite);
		}
		
		void ShowPoints()
		{
			var scoreInfo = GameInfo.Score;
			
			var animationDuration = 0.0f;

			// Only a positive bonus starts the count-up from RawPoints to TotalPoints; otherwise
			// the total is written at once. The follow-up delay is the animation time plus 1 s:
			// 2.5 s with a bonus, 1 s without.
			if (scoreInfo.BonusPoints > 0)
			{
				var startPoints = scoreInfo.RawPoints;
				var endPoints = scoreInfo.TotalPoints;
				
				animationDuration = AnimateScore(startPoints, endPoints);
			}
			else
			{
				LbPoints.text = scoreInfo.TotalPoints.ToString();
			}

			var delay = animationDuration + 1f;
			PerformAction(HandlePointsShown, delay);
		}
		
		/// <summary>
		/// The label starts at from, and iTween moves the value toward to over 1.25 s after a 0.25
		/// s delay, which matches the 1.5 s returned. iTween calls UpdateBonusPointsValue and
		/// BonusPointsAnimationCompleted by name on this gameObject, so renaming either one stops
		/// it being called.
		/// </summary>
		float AnimateScore(int from, int to)
		{
			LbPoints.text = from.ToString();
			
			var easeType = iTween.EaseType.linear;
			
			var hashtable = new Hashtable();
			hashtable.Add("from", from);
			hashtable.Add("to", to);
			hashtable.Add("onupdate", "UpdateBonusPointsValue");
			hashtable.Add("onupdatetarget", gameObject);
			hashtable.Add("onupdateparams", "value");
			hashtable.Add("oncomplete", "BonusPointsAnimationCompleted");
			hashtable.Add("oncompletetarget", gameObject);
			hashtable.Add("delay", 0.25f);
			hashtable.Add("time", 1.25f);
			hashtable.Add("easetype", easeType);
			
			iTween.ValueTo(gameObject, hashtable);
			
			return 1.5f;
		}
		
		void UpdateBonusPointsValue(int value)
		{
			LbPoints.text = value.ToString();
		}
		
		/// <summary>
		/// Plays the points scale pulse only after the bonus count-up ends. Without a bonus it is
		/// not played.
		/// </summary>
		void BonusPointsAnimationCompleted()
		{
			LbPointsTweenScale.PlayForward();
		}
		
		/// <summary>
		/// Later clicks still raise BtViewPuzzleClicked but return here. The see-puzzle tween's
		/// delay is set to zero so the reverse starts at once, and the container is deactivated
		/// after that tween's duration.
		/// </summary>
		void ShowViewPuzzleUI()
		{
			if (isViewingPuzzle)
			{
				return;
			}
			
			isViewingPuzzle = true;
						
			CongratsContainer.gameObject.SetActive(false);
			ControlsKeyboardContainerFadeOut.PlayForward();
			ScreenOverlayFadeOut.PlayForward();
			
			MoveBoxToBottom.PlayForward();
			
			ShowSeePuzzleButtonContainer.delay = 0.0f;
			ShowSeePuzzleButtonContainer.PlayReverse();
			PerformAction(() => {
				SeePuzzleButtonContainer.gameObject.SetActive(false);
			}, ShowSeePuzzleButtonContainer.duration);
		}
		
		void HandlePointsShown()
		{
			// Colliders stay off while the containers slide in, so taps during the animation do
			// nothing.
			SetButtonsEnabled(false);

			ShowLeftButtonsContainer.PlayForward();
			ShowRightButtonsContainer.PlayForward();
			ShowSeePuzzleButtonContainer.PlayForward();
			
			// With a 0.5 s slide duration, WasShown turns true at 1.0 s and the buttons become
			// tappable at 1.5 s.
			var delay = ShowSeePuzzleButtonContainer.duration + 0.5f;

			PerformAction(() =>
		    {
		    	WasShown = true;
		    }, delay);
			
			PerformAction(() => 
			{
				SetButtonsEnabled(true);	
			}, delay + 0.5f);
		}
		
		void SetButtonsEnabled(bool btEnabled)
		{
			foreach (var button in Buttons)
			{
				button.gameObject.GetComponent<BoxCollider>().enabled = btEnabled;
			}
		}
		
		/// <summary>
		/// Waits 1.75 s after the box appears before showing the points, which then reveal the
		/// buttons.
		/// </summary>
		public void HandleBoxShown()
		{
			PerformAction(ShowPoints, 1.75f);
		}
		
		public void HandleBtMenuClicked()
		{
			OnBtMenuClicked(EventArgs.Empty);
		}
		
		public void HandleBtNextClicked()
		{
			OnBtNextClicked(EventArgs.Empty);
		}
		
		public void HandleBtLikeClicked()
		{
			OnBtLikeClicked(EventArgs.Empty);
		}
		
		public void HandleBtInviteClicked()
		{
			OnBtInviteClicked(EventArgs.Empty);
		}
		
		/// <summary>
		/// The event is raised before the layout change, and on every click, even once the
		/// view-puzzle layout is already active.
		/// </summary>
		public void HandleBtViewPuzzleClicked()
		{
			OnBtViewPuzzleClicked(EventArgs.Empty);
			ShowViewPuzzleUI();
		}
	}
	
	/// <summary>
	/// CongratulationsCells maps an upper-case letter to the grid cells that show it. UILanguage
	/// selects which tile set those cells position.
	/// </summary>
	public class UIPuzzleCompletedPresenterOptions
	{
		public bool ShowBtNext;
		public bool ShowBtInvite;
		
		public IDictionary<string, IList<UIWhiteSquareCell>> CongratulationsCells;
		
		public Language.UILanguage UILanguage;
	}
}

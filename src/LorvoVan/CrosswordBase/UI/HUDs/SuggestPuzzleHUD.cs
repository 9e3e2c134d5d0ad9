/*
 * Walks the player through a step-by-step puzzle suggestion form and reports the answers. Start
 * shows the size choices. Each toggle handler stores its label under a fixed key ("Size",
 * "Difficulty", "Author") in the shared suggestions dictionary and fades in the next container, so
 * the steps unlock in order. Submit fades the form out, shows the thanks container and adds any
 * free-text author. When the thanks animation ends, the HUD is dismissed and Suggested carries the
 * dictionary.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UI.HUDs.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.SuggestCrossword.API;
using UnityEngine;

#endregion

namespace LorvoVan.CrosswordBase.UI.HUDs
{
	public class SuggestPuzzleHUD : HUD
	{
		#region Events

		public event EventHandler BtCloseClicked;
		public event EventHandler<SuggestPuzzleEventArgs> Suggested;

		protected virtual void OnBtCloseClicked(EventArgs e) 
		{
			var handler = BtCloseClicked;
			if (handler != null) handler(this, e);
		}

		protected virtual void OnSuggested(SuggestPuzzleEventArgs e) 
		{
			var handler = Suggested;
			if (handler != null) handler(this, e);
		}

		#endregion

		public UIToggle OtherAuthorToggle;
		public UIInput OtherAuthorInput;
		public UILabel OtherAuthorLabel;

		public TweenAlpha SizeContainerFadeIn;
		public TweenAlpha DifficultyContainerFadeIn;
		public TweenAlpha AuthorContainerFadeIn;
		public TweenAlpha ButtonsContainerFadeIn;
		public TweenAlpha SuggestionContainerFadeOut;

		public GameObject ThanksContainer;
		
		/// <summary>
		/// Filled by the toggle handlers and passed whole to Suggested. Choosing again overwrites a
		/// key, and no key is ever removed, so turning a toggle off leaves its last value in place.
		/// </summary>
		Dictionary<string, object> suggestions;

		/// <summary>
		/// Set as the input's label in Start, and treated the same as empty input on submit.
		/// </summary>
		const string otherAuthorDefaultUIText = "Other (please specify)";

		#region Overrides

		public override void OnBackButtonPressed()
		{
			HandleTapOutside();
		}

		public override void OnMenuButtonPressed()
		{
		}

		protected override void Awake ()
		{
			base.Awake ();
		
			suggestions = new Dictionary<string, object>();
		}

		protected override void Start()
		{
			base.Start();
			
			OtherAuthorLabel.text = otherAuthorDefaultUIText;
			SizeContainerFadeIn.PlayForward();
		}

		#endregion

		/// <summary>
		/// Acts only when the other-author toggle is on, and then replaces any preset author label.
		/// Input "  abc  " becomes "abc", while blank text or the placeholder text itself becomes
		/// "other".
		/// </summary>
		void AddOtherAuthorSuggestionIfNeeded()
		{
			if (OtherAuthorToggle.value)
			{
				var otherAuthorInput = (OtherAuthorInput.value ?? string.Empty).Trim();
				
				if (string.IsNullOrEmpty(otherAuthorInput) ||
				    string.Equals(otherAuthorInput, otherAuthorDefaultUIText))
				{
					otherAuthorInput = "other";
				}
				
				suggestions["Author"] = otherAuthorInput;
			}
		}
		
		
		public void HandleToggleSizeValueChanged(bool isOn, string label)
		{
			if (isOn) 
			{	
				suggestions["Size"] = label;
				DifficultyContainerFadeIn.PlayForward();
			}
		}
		
		public void HandleToggleDifficultyValueChanged(bool isOn, string label)
		{
			if (isOn) 
			{	
				suggestions["Difficulty"] = label;
				AuthorContainerFadeIn.PlayForward();
			}
		}
		
		public void HandleToggleAuthorValueChanged(bool isOn, string label)
		{
			if (isOn) 
			{	
				suggestions["Author"] = label;
				ButtonsContainerFadeIn.PlayForward();
			}
		}	

		public void HandleToggleAuthorTapped()
		{
			OtherAuthorInput.isSelected = true;
		}
		
		public void HandleBtSubmitClicked()
		{
			SuggestionContainerFadeOut.PlayForward();
			ThanksContainer.SetActive(true);
			
			// Runs in the same call that starts the thanks container, before its completion
			// handler can fire, so the dictionary is final by the time Suggested reads it.
			AddOtherAuthorSuggestionIfNeeded();
		}
		
		public void HandleThanksContainerAnimationCompleted()
		{
			Dismiss();
			OnSuggested(new SuggestPuzzleEventArgs(suggestions));
		}
		
		public void HandleBtCloseClicked()
		{
			OnBtCloseClicked(EventArgs.Empty);
		}
	}
}

/*
 * Places walkthrough icons over the gameplay screen's own icons and links the assistance step to
 * the gameplay. The gameplay side supplies placeholders and show/hide callbacks through
 * WalkthroughHUDDeps. Init stores these before calling the base Init, and Start then anchors each
 * icon to its placeholder.
 */
using System;
using Brametor.Common.UI.HUDs.Impl;
using Brametor.Common.UI.HUDs.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.HUDs
{
	public class WalkthroughHUD : HUD
	{
		public UIWidget IconLookup;
		public UIWidget IconAssistance;
		public UIWidget IconSettings;
		public UISprite IconClue;
		
		public BoxCollider AssistanceStepBoxCollider;

		private WalkthroughHUDDeps Deps;
		
		/// <summary>
		/// Must be called before Start runs, because Start reads Deps for every icon anchor.
		/// </summary>
		public void Init(HUDSetup hudSetup, WalkthroughHUDDeps deps)
		{
			Deps = deps;
			Init(hudSetup);
		}

		public override void OnBackButtonPressed()
		{
		}

		public override void OnMenuButtonPressed()
		{
		}

		protected override void Start()
		{
			base.Start();
			
			// IMPORTANT
			// Position the walkthrough icons on top of their placeholders in the gameplay.
			
			IconLookup
				.SetAnchor(Deps.IconPlaceholderLookup.gameObject, 0, 0, 0, 0);
			
			IconAssistance
				.SetAnchor(Deps.IconPlaceholderAssistance.gameObject, 0, 0, 0, 0);
						
			IconSettings
				.SetAnchor(Deps.IconPlaceholderSettings.gameObject, 0, 0, 0, 0);
			
			// The clue sprite also copies the placeholder's color as it is when Start runs, so the
			// two match.
			IconClue.SetAnchor(Deps.IconPlaceholderClue.gameObject, 0, 0, 0, 0);
			IconClue.color = Deps.IconPlaceholderClue.color;
		}
		
		void EnableAssistanceStepBoxCollider()
		{
			AssistanceStepBoxCollider.enabled = true;
		}
		
		public void HandleAssistanceStepShown()
		{
			Deps.ShowAssistanceContainer.InvokeSafely();
			
			// The collider is switched on 0.3 s later through PerformAction, not at once. Nothing
			// here disables it again.
			PerformAction(EnableAssistanceStepBoxCollider, 0.3f);
		}
		
		public void HandleAssistanceStepDismissed()
		{
			Deps.HideAssistanceContainer.InvokeSafely();
		}
	}

	public class WalkthroughHUDDeps
	{
		public UIWidget IconPlaceholderLookup;
		public UIWidget IconPlaceholderAssistance;
		public UIWidget IconPlaceholderSettings;
		public UISprite IconPlaceholderClue;

		public Action ShowAssistanceContainer;
		public Action HideAssistanceContainer;
	}
}

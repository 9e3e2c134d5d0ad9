/*
 * Runs the About panel: its public Handle* methods turn taps into events for a listener, or open
 * the credits and notification sections in place. Init must run before Start, because Start builds
 * the version label from AppVersion. The notification toggle reports changes only after
 * ShowNotificationsToggle has set its starting value. Taps passed to HandleEasterEggTap are
 * counted, and EasterEggActivated is raised on the eighteenth tap.
 */
using System;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UI.HUDs.Impl;
using LorvoVan.CrosswordBase.UI.UseCases.ToggleNotifications.Impl;

namespace LorvoVan.CrosswordBase.UI.HUDs
{

	public class AboutHUD: HUD, IToggleNotificationsUseCaseOutputPort
	{
		public UILabel LbVersion;
		public UIButton BtRestoreProducts;
		public UIButton BtNotifications;
		public UIButton BtRate;
		public UIButton BtCredits;
		public UIWidget SocialPlaceholder;
		public UIWidget NotificationsContainer;
		public UIWidget RatePlaceholder;
		public UIWidget CreditsContainer;
		public UIToggle TgNotifications;

		public event EventHandler BtCloseClicked;
		public event EventHandler BtContactClicked;
		public event EventHandler BtRestoreProductsClicked;
		public event EventHandler BtFacebookClicked;
		public event EventHandler BtTwitterClicked;
		public event EventHandler BtRateAppClicked;
		public event EventHandler BtPrivacyClicked;
		public event EventHandler BtNotificationsClicked;
		public event EventHandler<ToggleGameSettingsEventArgs> NotificationsValueChanged;

		/// <summary>
		/// Runs the base Init first and then stores the version for Start to show.
		/// </summary>
		public void Init(HUDSetup hudSetup, string appVersion)
		{
			Init(hudSetup);
			AppVersion = appVersion;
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
			// Each On* raiser copies the delegate into a local, so an unsubscribe between the null
			// check and the call cannot leave a null to invoke.
			var handler = BtCloseClicked;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnBtContactClicked(EventArgs e)
		{
			var handler = BtContactClicked;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnBtRestoreProductsClicked(EventArgs e)
		{
			var handler = BtRestoreProductsClicked;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnBtFacebookClicked(EventArgs e)
		{
			var handler = BtFacebookClicked;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnBtTwitterClicked(EventArgs e)
		{
			var handler = BtTwitterClicked;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnBtRateAppClicked(EventArgs e)
		{
			var handler = BtRateAppClicked;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnBtPrivacyClicked(EventArgs e)
		{
			var handler = BtPrivacyClicked;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnBtNotificationsClicked(EventArgs e)
		{
			var handler = BtNotificationsClicked;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnNotificationsValueChanged(ToggleGameSettingsEventArgs e)
		{
			var handler = NotificationsValueChanged;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Set only through Init and read in Start.
		/// </summary>
		protected string AppVersion
		{
			get;
			private set;
		}

	    /// <summary>
	    /// Always true, so Awake shows the rate button and leaves the social area's anchors
	    /// unchanged.
	    /// </summary>
	    private bool ShouldShowBtRate
	    {
            get {
                return true;
	        }
	    }

		public event System.EventHandler EasterEggActivated;
		protected virtual void OnEasterEggActivated(System.EventArgs e)
		{
			var handler = EasterEggActivated;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Never reset, so it counts every tap for the panel's whole life.
		/// </summary>
		private int easterEggTapCount;

		/// <summary>
		/// Set only after ShowNotificationsToggle has assigned the toggle's starting value. Any
		/// value-changed callback raised by that assignment is therefore ignored and not sent on as
		/// a user change.
		/// </summary>
		bool notificationsToggleInitialized;

		public void HandleEasterEggTap()
		{
			easterEggTapCount++;
			// Compares with ==, not >=, so the event fires once, on tap 18. Taps 19 and later go
			// past it.
			if (easterEggTapCount == 18)
			{
				OnEasterEggActivated(System.EventArgs.Empty);
			}
		}

		public void DismissNotificationsButton()
		{
			// Dismisses the whole panel through the base Dismiss, not just the button.
			Dismiss();
		}

		public void ShowNotificationsToggle(bool value)
		{
			TgNotifications.value = value;
			notificationsToggleInitialized = true;
		}

		protected override void Awake()
		{
            base.Awake();
            // Hidden here and shown again in Start once its text is set, so it never appears with
            // the prefab's placeholder text.
            LbVersion.gameObject.SetActive(false);
			BtRate.gameObject.SetActive(ShouldShowBtRate);
			if (!ShouldShowBtRate)
			{
			  // Would move the social area into the rate slot by copying all four anchors. This
			  // runs only when the rate button is hidden.
			  SocialPlaceholder.topAnchor = RatePlaceholder.topAnchor;
              SocialPlaceholder.bottomAnchor = RatePlaceholder.bottomAnchor;
				SocialPlaceholder.leftAnchor = RatePlaceholder.leftAnchor;
				SocialPlaceholder.rightAnchor = RatePlaceholder.rightAnchor;
			}

		}

		protected override void Start()
		{
			base.Start();
			// If the localized "Version" text is "Version" and AppVersion is "2.0", the label
			// reads "Version 2.0".
			LbVersion.text = string.Format("{0} {1}", Localization.Get("Version"), AppVersion);
            LbVersion.gameObject.SetActive(true);
		}

		public void HandleBtCloseClicked()
		{
			OnBtCloseClicked(System.EventArgs.Empty);
		}

		public void HandleBtContactClicked()
		{
			OnBtContactClicked(System.EventArgs.Empty);
		}

        public void HandleBtRestoreProductsClicked()
        {
            OnBtRestoreProductsClicked(System.EventArgs.Empty);
        }

		public void HandleBtFacebookClicked()
		{
			OnBtFacebookClicked(System.EventArgs.Empty);
		}

		public void HandleBtTwitterClicked()
		{
			OnBtTwitterClicked(System.EventArgs.Empty);
		}

		public void HandleBtRateAppClicked()
		{
			OnBtRateAppClicked(System.EventArgs.Empty);
		}

		public void HandleBtPrivacyClicked()
		{
			OnBtPrivacyClicked(System.EventArgs.Empty);
		}

		public void HandleBtNotificationsClicked()
		{
			// Swaps the button for the notifications container before raising the event, so
			// listeners see the expanded section.
			BtNotifications.gameObject.SetActive(false);
		    NotificationsContainer.gameObject.SetActive(true);
			OnBtNotificationsClicked(System.EventArgs.Empty);
		}

		public void HandleToggleNotificationsValueChanged(bool isOn)
		{
			// Value changes before initialization are dropped.
			if (notificationsToggleInitialized) {
				OnNotificationsValueChanged(new ToggleGameSettingsEventArgs(isOn));
			}
		}

		public void HandleBtCreditsClicked()
		{
		    // Expands the credits in place. No event is raised.
		    BtCredits.gameObject.SetActive(false);
		    CreditsContainer.gameObject.SetActive(true);
		}
	}

}

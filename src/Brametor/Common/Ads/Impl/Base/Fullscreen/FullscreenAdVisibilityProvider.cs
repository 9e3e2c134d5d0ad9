/*
 * Combines several visibility providers into one. WillShow, Shown and Hidden from any of them are
 * raised again from this object with the original arguments, and IsVisible reports whether at
 * least one of them is visible right now.
 */
using System;
using System.Collections.Generic;
using Brametor.Common.Ads.API;

namespace Brametor.Common.Ads.Impl.Base.Fullscreen
{
	public class FullscreenAdVisibilityProvider : IAdVisibilityProvider
	{
		private readonly IList<IAdVisibilityProvider> fullscreenAdVisibilityProviders;

		public FullscreenAdVisibilityProvider(IList<IAdVisibilityProvider> fullscreenAdVisibilityProviders)
		{
			if (fullscreenAdVisibilityProviders == null) { throw new ArgumentNullException("fullscreenAdVisibilityProviders"); }
			
			this.fullscreenAdVisibilityProviders = fullscreenAdVisibilityProviders;
			
			RegisterForFullscreenAdVisibilityProvidersEvents();
		}

		#region Implementation of IAdVisibilityProvider

		public bool IsVisible
		{
			get
			{
				// Evaluated on each read rather than cached. It stops at the first visible
				// provider and returns false for an empty list.
				foreach (IAdVisibilityProvider fullscreenAdVisibilityProvider in fullscreenAdVisibilityProviders)
				{
					if (fullscreenAdVisibilityProvider.IsVisible)
					{
						return true;
					}
				}
				
				return false;
			}
		}

		public event EventHandler<AdVisibilityEventArgs> WillShow;
		public event EventHandler<AdVisibilityEventArgs> Shown;
		public event EventHandler Hidden;

		protected void OnWillShow(AdVisibilityEventArgs e)
		{
			EventHandler<AdVisibilityEventArgs> handler = WillShow;
			if (handler != null) handler(this, e);
		}

		protected void OnShown(AdVisibilityEventArgs e)
		{
			EventHandler<AdVisibilityEventArgs> handler = Shown;
			if (handler != null) handler(this, e);
		}

		protected void OnHidden(EventArgs e)
		{
			EventHandler handler = Hidden;
			if (handler != null) handler(this, e);
		}

		#endregion

		/// <summary>
		/// Runs once from the constructor and has no matching unsubscribe, so each source keeps
		/// this object reachable through its handlers for as long as the source lives.
		/// </summary>
		private void RegisterForFullscreenAdVisibilityProvidersEvents()
		{
			foreach (IAdVisibilityProvider adVisibilityProvider in fullscreenAdVisibilityProviders)
			{
				adVisibilityProvider.WillShow += HandleInterstitialAdWillShow;
				adVisibilityProvider.Shown += HandleInterstitialAdShown;
				adVisibilityProvider.Hidden += HandleInterstitialAdHidden;
			}
		}
		
		/// <summary>
		/// The arguments pass through unchanged, so the show options in AdVisibilityEventArgs reach
		/// subscribers, while the sender becomes this aggregator.
		/// </summary>
		private	void HandleInterstitialAdWillShow(object sender, AdVisibilityEventArgs e)
		{
			OnWillShow(e);
		}
		
		private	void HandleInterstitialAdShown(object sender, AdVisibilityEventArgs e)
		{
			OnShown(e);
		}
		
		private	void HandleInterstitialAdHidden(object sender, EventArgs e)
		{
			OnHidden(e);
		}
	}
}

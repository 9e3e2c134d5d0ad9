/*
 * Forwards AdClicked from every provider in the given list as a single AdClicked event raised by
 * this object, keeping the original event arguments.
 */
using System;
using System.Collections.Generic;

using Brametor.Common.Ads.API;

namespace Brametor.Common.Ads.Impl.Base.Fullscreen
{
	public class FullscreenAdClickProvider : IAdClickProvider
	{
		private readonly IList<IAdClickProvider> fullscreenAdClickProviders;
		
		
		public FullscreenAdClickProvider(IList<IAdClickProvider> fullscreenAdClickProviders)
		{
			this.fullscreenAdClickProviders = fullscreenAdClickProviders;
			
			RegisterForFullscreenAdClickProvidersEvents();
		}

		#region Implementation of IAdClickProvider

		public event EventHandler AdClicked;

		protected void OnAdClicked(EventArgs e)
		{
			EventHandler handler = AdClicked;
			if (handler != null) handler(this, e);
		}

		#endregion

		/// <summary>
		/// Runs once from the constructor over the list as it is then, so providers added later are
		/// not subscribed.
		/// </summary>
		private void RegisterForFullscreenAdClickProvidersEvents()
		{
			foreach (IAdClickProvider fullscreenAdClickProvider in fullscreenAdClickProviders)
			{
				fullscreenAdClickProvider.AdClicked += HandleAdClicked;
			}
		}

		private void HandleAdClicked(object sender, EventArgs e)
		{
			OnAdClicked(e);
		}
	}
}

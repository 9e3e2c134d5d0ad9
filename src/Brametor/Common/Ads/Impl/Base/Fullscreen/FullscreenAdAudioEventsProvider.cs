/*
 * Merges the audio events of several providers into one. Each provider in the list is subscribed
 * once at construction, and an AudioStarting or AudioFinished from any of them is raised again
 * from this object.
 */
using System;
using System.Collections.Generic;
using Brametor.Common.Ads.API.Fullscreen.Managers;

namespace Brametor.Common.Ads.Impl.Base.Fullscreen
{
	public class FullscreenAdAudioEventsProvider : IAdAudioEventsProvider
	{
		private readonly IList<IAdAudioEventsProvider> adAudioEventsProviders;
		
		public FullscreenAdAudioEventsProvider(IList<IAdAudioEventsProvider> adAudioEventsProviders)
		{
			if (adAudioEventsProviders == null) { throw new ArgumentNullException("adAudioEventsProviders"); }
			
			this.adAudioEventsProviders = adAudioEventsProviders;
			
			RegisterForAdAudioEventsProvidersEvents();
		}

		#region Implementation of IAdAudioEventsProvider

		public event EventHandler AudioStarting;
		public event EventHandler AudioFinished;

		protected void OnAudioStarting(EventArgs e)
		{
			EventHandler handler = AudioStarting;
			if (handler != null) handler(this, e);
		}

		protected void OnAudioFinished(EventArgs e)
		{
			EventHandler handler = AudioFinished;
			if (handler != null) handler(this, e);
		}

		#endregion
		
		private void RegisterForAdAudioEventsProvidersEvents()
		{
			// The list is walked once, here, so providers added to it afterwards are not listened
			// to.
			foreach (var adAudioEventsProvider in adAudioEventsProviders)
			{
				adAudioEventsProvider.AudioStarting += HandleAudioStarting;
				adAudioEventsProvider.AudioFinished += HandleAudioFinished;
			}
		}
			
		
		/// <summary>
		/// The source's sender and arguments are dropped; subscribers see this aggregator as sender
		/// and EventArgs.Empty.
		/// </summary>
		private	void HandleAudioStarting(object sender, EventArgs e)
		{
			OnAudioStarting(EventArgs.Empty);
		}

		private void HandleAudioFinished(object sender, EventArgs e)
		{
			OnAudioFinished(EventArgs.Empty);
		}
	}
}

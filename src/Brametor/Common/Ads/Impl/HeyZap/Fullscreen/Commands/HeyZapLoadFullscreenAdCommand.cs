/*
 * Fetches a HeyZap fullscreen ad and reports the result. Start notifies the base and calls the
 * subclass's Fetch. The command completes when the listener reports the ad available, raising
 * Loaded, or reports the fetch failed, raising FailedToLoad; Finished follows either way.
 */
namespace Brametor.Common.Ads.Impl.HeyZap.Fullscreen.Commands
{
	using Brametor.Common.Ads.API.Fullscreen.Commands;
	using Brametor.Common.Ads.Impl.Base.Fullscreen;
	using System;

	public abstract class HeyZapLoadFullscreenAdCommand : HeyZapFullscreenAdCommandBase, ILoadFullscreenAdCommand
	{
		protected abstract void Fetch();

		protected HeyZapLoadFullscreenAdCommand(IFullscreenAdDisplayListener listener)
			: base(listener)
		{

		}

		/// <summary>
		/// True because the result arrives only through listener events after Fetch returns.
		/// </summary>
		protected override bool RequiresAdDisplayListenerEvents { get { return true; } }

		#region public events..

		public event EventHandler Loaded;

		public event EventHandler FailedToLoad;

		protected void OnLoaded(EventArgs e)
		{
			var handler = Loaded;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		protected void OnFailedToLoad(EventArgs e)
		{
			var handler = FailedToLoad;
			if (handler != null)
			{
				handler(this, e);
			}
		}
        
        #endregion //..public events
        #region ILoadFullscreenAdCommand..

        public void Start()
        {
			NotifyStart();
            Fetch();
        }
        
		#endregion //..ILoadFullscreenAdCommand


		#region overrides..

		protected override void HandleInterstitialAvailable()
        {
            // Loaded fires before Finished, so its handlers run before completion is announced.
            OnLoaded(EventArgs.Empty);

            OnFinished(EventArgs.Empty);
        }

        protected override void HandleInterstitialFetchFailed()
        {
            OnFailedToLoad(EventArgs.Empty);

            OnFinished(EventArgs.Empty);
        }

		#endregion //..overrides
	}
}

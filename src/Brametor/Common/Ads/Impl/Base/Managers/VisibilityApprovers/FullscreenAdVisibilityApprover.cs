/*
 * Approver that starts out allowing ads. It turns CanShowAds false while the watched fullscreen
 * source reports Shown and back to true on Hidden, raising Changed only when the flag actually
 * flips.
 */
using System;
using Brametor.Common.Ads.API;

namespace Brametor.Common.Ads.Impl.Base.Managers.VisibilityApprovers
{
	public class FullscreenAdVisibilityApprover : AdVisibilityApproverBase
	{
		private readonly IAdVisibilityProvider fullscreenAdVisibility;
		private bool _fullscreenAdVisible;

		public FullscreenAdVisibilityApprover(IAdVisibilityProvider fullscreenAdVisibility) : base(true)
		{
			this.fullscreenAdVisibility = fullscreenAdVisibility;
			
			RegisterForFullscreenAdVisibilityEvents();
		}
		
		private void RegisterForFullscreenAdVisibilityEvents()
		{
			fullscreenAdVisibility.Shown += HandleFullscreenAdShown;
			fullscreenAdVisibility.Hidden += HandleFullscreenAdHidden;
		}
	
		/// <summary>
		/// WillShow is not watched, so the flag changes only once the fullscreen ad is reported as
		/// shown.
		/// </summary>
		private	void HandleFullscreenAdShown(object sender, EventArgs e)
		{
			_fullscreenAdVisible = true;
			Update();
		}
		
		private	void HandleFullscreenAdHidden(object sender, EventArgs e)
		{
			_fullscreenAdVisible = false;
			Update();
		}
		
		private void Update()
		{
			// We need to hide banner when a fullscreen ad is visible.
			SetCanShowAds(!_fullscreenAdVisible);
		}
	}
}

/*
 * Holds a single CanShowAds flag and raises Changed when the flag is set to a new value, or on
 * every set when force is passed.
 */
using System;
using Brametor.Common.Ads.API.Managers;

namespace Brametor.Common.Ads.Impl.Base.Managers.VisibilityApprovers
{
	public abstract class AdVisibilityApproverBase : IAdVisibilityApprover
	{
		protected AdVisibilityApproverBase(bool canShowAds)
		{
			CanShowAds = canShowAds;
		}

		#region Implementation of IAdVisibilityApprover

		public bool CanShowAds { get; private set; }

		public event EventHandler Changed;

		protected void OnChanged(EventArgs e)
		{
			EventHandler handler = Changed;
			if (handler != null) handler(this, e);
		}

		#endregion

		/// <summary>
		/// Example: with CanShowAds true, SetCanShowAds(true) raises nothing, SetCanShowAds(true,
		/// true) raises Changed, and SetCanShowAds(false) flips the flag and raises.
		/// </summary>
		protected void SetCanShowAds(bool newCanShowAds, bool force=false)
		{
			if (CanShowAds != newCanShowAds || force)
			{
				CanShowAds = newCanShowAds;
				OnChanged(EventArgs.Empty);
			}
		}
	}
}

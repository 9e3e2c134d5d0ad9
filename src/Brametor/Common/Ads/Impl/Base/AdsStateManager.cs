/*
 * Tracks whether ads were removed and raises AdsRemoved on the first switch to removed.
 */
using System;
using Brametor.Common.Ads.API;

namespace Brametor.Common.Ads.Impl.Base {
	public class AdsStateManager : API.Managers.IAdsStateManager {
		
		bool _isAdsRemoved;
		
		public AdsStateManager() {
		}
		
		public void RemoveAds() {
			IsAdsRemoved = true;
		}
		
		public bool IsAdsRemoved {
			get { return _isAdsRemoved; }
			set {
				// Only a false-to-true change raises the event; setting true again, or setting
				// back to false, raises nothing.
				if(_isAdsRemoved != value) {
					_isAdsRemoved = value;
					if(_isAdsRemoved) {
						OnAdsRemoved(EventArgs.Empty);
					}
				}
			}
		}
		
		public event EventHandler AdsRemoved;
		protected void OnAdsRemoved(EventArgs e) {
			EventHandler handler = AdsRemoved;
			if(handler != null) {
				handler(this, e);
			}
		}
		
	}

}

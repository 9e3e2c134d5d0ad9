/*
 * Reports ads as removed on every read of IsAdsRemoved, and nothing in this class raises
 * AdsRemoved.
 */
namespace Brametor.Common.Ads.Impl.Base.Null
{
	using Brametor.Common.Ads.API;
	using System;

	public class NullAdsStateProvider : IAdsStateProvider
	{
		public bool IsAdsRemoved 
        { 
            get 
            { 
                return true; 
            }
        }

		public event EventHandler AdsRemoved;
	}
}

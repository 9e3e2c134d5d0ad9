/*
 * A gate that says whether ads may show, with a Changed event so callers can check again.
 */
using System;

namespace Brametor.Common.Ads.API.Managers
{
    public interface IAdVisibilityApprover
	{
		bool CanShowAds { get; }

		event EventHandler Changed;
	}
}

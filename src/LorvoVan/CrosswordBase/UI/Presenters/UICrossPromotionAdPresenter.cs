/*
 * Shows or hides one cross-promotion ad object and raises AdClicked when its tap handler runs.
 * Both visibility calls do nothing when CrossPromotionAd is unset.
 */
using System;
using Brametor.Common.UI.Presenters.Base.Impl;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Presenters
{
	public class UICrossPromotionAdPresenter : UIPresenterBase
	{
		#region Events

		public event EventHandler AdClicked;
		
		protected virtual void OnAdClicked(EventArgs e)
		{
			var handler = AdClicked;
			if (handler != null) handler(this, e);
		}

		#endregion
		
		#region Inspector Vars
		
		public GameObject CrossPromotionAd;
		
		#endregion
		
		public void ShowAd()
		{
			if (CrossPromotionAd != null)
			{
				CrossPromotionAd.SetActive(true);
			}
		}
		
		public void HideAd()
		{
			if (CrossPromotionAd != null)
			{
				CrossPromotionAd.SetActive(false);
			}
		}
		
		public void HandleCrossPromotionAdClicked()
		{
			OnAdClicked(EventArgs.Empty);
		}
	}
}

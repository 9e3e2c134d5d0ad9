/*
 * Picks which cross-promotion ad to show for a given app and passes on its clicks. Only one child
 * presenter is active at a time. ShowAd first hides and unsubscribes the current one, then picks a
 * presenter from the ad's AppNumber, subscribes to its AdClicked and shows it.
 */
using System;
using Brametor.Common.App;
using Brametor.Common.CrossPromotion.API;
using Brametor.Common.UI.Presenters.Base.Impl;
using Brametor.Common.UseCases.CrossPromotion.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Presenters
{
	public class UICrossPromotionAdGroupPresenter : UIPresenterBase, ICrossPromotionAdUseCaseOutputPort
	{
		#region Events

		public event EventHandler AdClicked;
		
		protected virtual void OnAdClicked(EventArgs e)
		{
			var handler = AdClicked;
			if (handler != null) handler(this, e);
		}

		#endregion
		
		public GameObject CrossPromotionAdMahjong;
		public GameObject CrossPromotionAdSolitaire;

		private UICrossPromotionAdPresenter currentAdPresenter;
		
		public void ShowAd(ICrossPromotionAd crossPromotionAd)
		{
			HideAd();
			
			currentAdPresenter = GetCrossPromotionAdPresenter(crossPromotionAd);
			// An unknown AppNumber, or a GameObject without a UICrossPromotionAdPresenter, leaves
			// no ad shown, because the previous ad was already hidden.
			if (currentAdPresenter == null)
			{
				return;
			}
			
			currentAdPresenter.AdClicked += HandlePresenterAdClicked;

			currentAdPresenter.ShowAd();
		}
		
		public void HideAd()
		{
			if (currentAdPresenter != null)
			{
				currentAdPresenter.HideAd();
				// Unsubscribing here stops a hidden presenter's clicks from reaching AdClicked and
				// avoids a double subscription on the next ShowAd.
				currentAdPresenter.AdClicked -= HandlePresenterAdClicked;
				currentAdPresenter = null;
			}
		}

		UICrossPromotionAdPresenter GetCrossPromotionAdPresenter(ICrossPromotionAd crossPromotionAd)
		{			
			switch (crossPromotionAd.AppNumber)
			{
				case LorvoVanAppNumber.BrametorMahjong:
					return CrossPromotionAdMahjong.GetComponent<UICrossPromotionAdPresenter>();
				
				case LorvoVanAppNumber.KlondikeSolitaire:
					return CrossPromotionAdSolitaire.GetComponent<UICrossPromotionAdPresenter>();
				
				default:
					return null;
			}
		}

		void HandlePresenterAdClicked(object sender, EventArgs e)
		{
			OnAdClicked(e);
		}
	}
}

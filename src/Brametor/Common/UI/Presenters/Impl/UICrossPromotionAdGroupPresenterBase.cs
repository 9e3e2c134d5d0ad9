/*
 * Output port that shows one cross-promotion ad at a time. ShowAd hides any current ad, asks the
 * subclass for a presenter for the given ad, subscribes to its AdClicked and shows it. Clicks are
 * re-raised as this object's AdClicked. HideAd undoes these steps.
 */
using System;
using Brametor.Common.CrossPromotion.API;
using Brametor.Common.UI.Presenters.Base.Impl;
using Brametor.Common.UseCases.CrossPromotion.API;
using LorvoVan.CrosswordBase.UI.Presenters;
using UnityEngine;

namespace Brametor.Common.UI.Presenters.Impl
{
    public abstract class UICrossPromotionAdGroupPresenterBase : UIPresenterBase, ICrossPromotionAdUseCaseOutputPort
    {
        #region Events

        public event EventHandler AdClicked;

        protected virtual void OnAdClicked(EventArgs e)
        {
            var handler = AdClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region Data members

        /// <summary>
        /// The only presenter subscribed to; null when no ad is shown.
        /// </summary>
        private UICrossPromotionAdPresenter currentAdPresenter;
        
        #endregion

        #region ICrossPromotionAdUseCaseOutputPort implementation

        public void ShowAd(ICrossPromotionAd crossPromotionAd)
        {
            // Hiding first unsubscribes the old presenter, so clicks from a replaced ad are not
            // forwarded. If the subclass returns the same presenter again, the handler is still
            // attached only once.
            HideAd();
            currentAdPresenter = GetCrossPromotionAdPresenter(crossPromotionAd);
            currentAdPresenter.AdClicked += HandlePresenterAdClicked;
            currentAdPresenter.ShowAd();
        }

        public void HideAd()
        {
            if (currentAdPresenter != null)
            {
                currentAdPresenter.HideAd();
                currentAdPresenter.AdClicked -= HandlePresenterAdClicked;
                currentAdPresenter = null;
            }
        }

        #endregion

        #region Auxiliary methods

        /// <summary>
        /// The result is dereferenced immediately in ShowAd, so it must not be null.
        /// </summary>
        protected abstract UICrossPromotionAdPresenter GetCrossPromotionAdPresenter(ICrossPromotionAd crossPromotionAd);

        #endregion

        #region Event handlers 

        /// <summary>
        /// Passes the presenter's EventArgs on unchanged, with this object as the sender.
        /// </summary>
        private void HandlePresenterAdClicked(object sender, EventArgs e)
        {
            OnAdClicked(e);
        }
        #endregion
    }
}

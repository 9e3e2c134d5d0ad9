/*
 * The cross-promotion ad use case for this app. It names this app as the source and lists the two
 * apps to promote; everything else is inherited from CrossPromotionAdUseCase.
 */
using Brametor.Common.App;
using Brametor.Common.CrossPromotion.API;
using Brametor.Common.CrossPromotion.Impl;
using Brametor.Common.UseCases.CrossPromotion.API;
using LorvoVan.CrosswordBase.UI.UseCases.CrossPromotion.Impl;

using System.Collections.Generic;

namespace LorvoVan.BrametorCrossword.UI.UseCases.CrossPromotion.Impl
{
    public class BrametorCrosswordCrossPromotionAdUseCase : CrossPromotionAdUseCase
    {
        public BrametorCrosswordCrossPromotionAdUseCase(CrossPromotionAdUseCaseDependencies deps,
                                                        ICrossPromotionAdUseCaseOutputPort outputPort)
            : base(deps, outputPort) { }

        public override LorvoVanAppNumber Source
        {
            // Identifies this app as the source of the promotion.
            get { return LorvoVanAppNumber.BrametorCrossword; }
        }

        protected override List<ICrossPromotionAd> CrossPromotionAds
        {
            // A new list is built each time this is read. It holds two ads made by
            // CrossPromotionAdFactory, in the order listed.
            get
            {
                return new List<ICrossPromotionAd>
                {
                    CrossPromotionAdFactory.MakeCrossPromotionAd(LorvoVanAppNumber.BrametorMahjong),
					CrossPromotionAdFactory.MakeCrossPromotionAd(LorvoVanAppNumber.KlondikeSolitaire),
                };
            }
        }

    }
}

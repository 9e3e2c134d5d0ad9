/*
 * Specializes the cross-promotion ad use case so ads count as ready only after the player has
 * started a game, read from crossword statistics. The second constructor unpacks a dependencies
 * bundle into the first.
 */
using Brametor.Common.AppLocalization;
using Brametor.Common.Ads.API;
using Brametor.Common.Settings.API;
using Brametor.Common.UseCases.CrossPromotion.API;
using Brametor.Common.UseCases.CrossPromotion.Impl;
using LorvoVan.CrosswordBase.Statistics.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.CrossPromotion.Impl
{
	public abstract class CrossPromotionAdUseCase : CrossPromotionAdUseCaseBase
	{
		readonly ICrosswordGameStatistics statistics;

		/// <summary>
		/// isTabletOnly defaults to false and is passed on to the base.
		/// </summary>
		protected CrossPromotionAdUseCase(ISystemLanguageProvider systemLanguageProvider, IAdsStateProvider adStateProvider,
            IAppSettingsListener appSettings, ICrosswordGameStatistics statistics, ICrossPromotionAdUseCaseOutputPort outputPort, bool isTabletOnly = false)
			: base(systemLanguageProvider, adStateProvider, appSettings, outputPort, isTabletOnly)
		{
			this.statistics = statistics;
		}

		protected CrossPromotionAdUseCase (CrossPromotionAdUseCaseDependencies deps, ICrossPromotionAdUseCaseOutputPort outputPort)
			: this(deps.SystemLanguageProvider, deps.AdStateProvider, deps.AppSettings, deps.Statistics, outputPort, deps.IsTabletOnly)
		{
		}

		/// <summary>
		/// Zero started games keeps this false; one or more makes it true.
		/// </summary>
		protected override bool ReadyToShowAds
		{
			get { return statistics.StartedGames > 0; }
		}
	}
}

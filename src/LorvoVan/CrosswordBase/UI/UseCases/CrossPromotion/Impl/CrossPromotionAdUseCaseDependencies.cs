/*
 * Bundles the services one CrossPromotionAdUseCase constructor needs, so a subclass can pass one
 * object instead of five arguments; all fields are readonly and set only in the constructor.
 */
using Brametor.Common.AppLocalization;
using Brametor.Common.Ads.API;
using Brametor.Common.Settings.API;
using LorvoVan.CrosswordBase.Statistics.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.CrossPromotion.Impl
{
	public class CrossPromotionAdUseCaseDependencies
	{
		public readonly ISystemLanguageProvider SystemLanguageProvider;
		public readonly IAdsStateProvider AdStateProvider;
		public readonly IAppSettingsListener AppSettings;
		public readonly ICrosswordGameStatistics Statistics;
		/// <summary>
		/// Defaults to false when the constructor argument is omitted, and is forwarded to the base
		/// use case as its tablet-only flag.
		/// </summary>
		public readonly bool IsTabletOnly;

		public CrossPromotionAdUseCaseDependencies(ISystemLanguageProvider systemLanguageProvider, IAdsStateProvider adStateProvider,
                IAppSettingsListener appSettings, ICrosswordGameStatistics statistics, bool isTabletOnly = false)
		{
			SystemLanguageProvider = systemLanguageProvider;
			AdStateProvider = adStateProvider;
			AppSettings = appSettings;
			Statistics = statistics;
			IsTabletOnly = isTabletOnly;
		}
	}
}

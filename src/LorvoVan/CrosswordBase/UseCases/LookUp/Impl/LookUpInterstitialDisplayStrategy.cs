/*
 * An interstitial frequency strategy for the look-up feature. It feeds the setup's enabled flag
 * and zero-minute intervals to the base class. On top of the base rules it allows an ad only when
 * the stored look-up count and the completed-game count both reach their setup thresholds.
 */
using Brametor.Common.Ads.API;
using Brametor.Common.Ads.API.Fullscreen;
using Brametor.Common.Lifecycle.API;
using Brametor.Common.Ads.Impl.Base.Fullscreen.Interstitial.Strategies;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Statistics.API;

namespace LorvoVan.CrosswordBase.UseCases.LookUp.Impl {

	public class LookUpInterstitialDisplayStrategy : InterstitialDisplayStrategy {

		private readonly ILookUpUseCaseSetup useCaseSetup;
		private readonly ICrosswordGameStatistics statistics;


		public LookUpInterstitialDisplayStrategy(IAppSession appSession, ILookUpUseCaseSetup useCaseSetup, ICrosswordGameStatistics statistics) 
			: base(appSession) {

			this.useCaseSetup = useCaseSetup;
			this.statistics = statistics;
		}


		protected override bool Enabled { 
			get { return useCaseSetup.Enabled; } 
		}

		protected override int IntervalInMinutes { 
			get { return 0; } 
		}

		protected override int SessionIntervalInMinutes { 
			get { return 0; } 
		}


		/// <summary>
		/// Example: with MinUseCountToShowAds at 3 and MinimumCompletedGames at 1, after 2 look-ups
		/// this returns false no matter how many games are done. LookUpCount is the static count
		/// stored by LookUpUseCase.
		/// </summary>
		public override bool CanDisplayAd() {
			return (base.CanDisplayAd() &&
			        LookUpUseCase.LookUpCount >= useCaseSetup.MinUseCountToShowAds &&
					statistics.CompletedGames >= useCaseSetup.MinimumCompletedGames);
		}

	}
}

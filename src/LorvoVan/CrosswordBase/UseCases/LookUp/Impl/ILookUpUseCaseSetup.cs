/*
 * Settings for the lookup use case: an enabled flag, an ad use-count threshold, a completed-games
 * threshold and the source list.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.LookUp.API;

namespace LorvoVan.CrosswordBase.UseCases.LookUp.Impl {

    public interface ILookUpUseCaseSetup {

        bool Enabled { get; }
        int MinUseCountToShowAds { get; }
        int MinimumCompletedGames { get; }
        IList<ILookUpSource> LookUpSources { get; }

    }

}

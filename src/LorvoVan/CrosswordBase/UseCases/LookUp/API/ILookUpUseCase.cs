/*
 * Input port for lookups: it lists the available sources, keeps a settable preferred source and
 * runs a lookup for the given parameters.
 */
using System.Collections.Generic;
using Brametor.Common.UseCases.Base.API;
using LorvoVan.CrosswordBase.Model.LookUp.API;

namespace LorvoVan.CrosswordBase.UseCases.LookUp.API {

    public interface ILookUpUseCase : IUseCaseInputPort {

        IList<ILookUpSource> LookUpSources { get; }
        ILookUpSource UserPreferredLookUpSource { get; set; }

        void LookUp(ILookUpParams lookUpParams);

    }

}

/*
 * Output port that shows an ad preface for a lookup, with shown and willHide callbacks.
 */
using LorvoVan.CrosswordBase.Model.LookUp.API;

namespace LorvoVan.CrosswordBase.UseCases.LookUp.API {

    public interface ILookUpUseCaseOutputPort {

        void ShowLookUpAdPreface(ILookUpParams lookUpParams, System.Action shown, System.Action willHide);

    }

}

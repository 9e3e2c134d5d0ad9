/*
 * Exposes LookedUp, a plain EventHandler event that carries no lookup data.
 */
using System;

namespace LorvoVan.CrosswordBase.UseCases.LookUp.API {

    public interface ILookUpUseCaseEvents {

        event EventHandler LookedUp;

    }

}

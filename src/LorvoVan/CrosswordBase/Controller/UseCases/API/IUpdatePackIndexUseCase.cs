/*
 * Declares an update that reports through callbacks: success receives the resulting packs, and
 * error takes nothing.
 */
using System;
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.API;

namespace LorvoVan.CrosswordBase.Controller.UseCases.API
{
    public interface IUpdatePackIndexUseCase
    {
        void Update(Action<IList<IPack>> success, Action error);
    }
}

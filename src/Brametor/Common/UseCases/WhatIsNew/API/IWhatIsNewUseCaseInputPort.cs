/*
 * Use case input that shows what is new for a given version string.
 */
using Brametor.Common.UseCases.Base.API;

namespace Brametor.Common.UseCases.WhatIsNew.API
{
    public interface IWhatIsNewUseCaseInputPort : IUseCaseInputPort
    {
        void Show(string version);
    }
}

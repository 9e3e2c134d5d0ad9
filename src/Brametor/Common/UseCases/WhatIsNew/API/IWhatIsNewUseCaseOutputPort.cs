/*
 * View that shows what is new for a given version and raises Shown.
 */
using System;

namespace Brametor.Common.UseCases.WhatIsNew.API
{
    public interface IWhatIsNewUseCaseOutputPort
    {
        event EventHandler<ShownEventArgs> Shown;

        void Show(string version);
    }
}

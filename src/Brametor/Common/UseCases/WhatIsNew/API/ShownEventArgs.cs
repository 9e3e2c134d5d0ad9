/*
 * An EventArgs subclass in the WhatIsNew API that carries no data.
 */
using System;

namespace Brametor.Common.UseCases.WhatIsNew.API
{
    public class ShownEventArgs : EventArgs
    {
    }
}

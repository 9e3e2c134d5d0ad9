/*
 * Event payload that holds an offerwall point balance as an int, fixed at construction in a
 * readonly field.
 */
using System;

namespace Brametor.Common.Offerwall.API.Controller
{
    public class OfferwallBalanceUpdatedEventArgs : EventArgs
    {
        public readonly int CurrentPoints;

        public OfferwallBalanceUpdatedEventArgs(int currentPoints)
        {
            CurrentPoints = currentPoints;
        }
    }
}

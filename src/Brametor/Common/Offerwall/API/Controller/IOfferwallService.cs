/*
 * Offerwall service that refreshes the balance, shows offers and spends points, with optional
 * success and failure callbacks. It keeps a local point count and raises events for the view
 * opening or closing and for balance updates.
 */
using System;

namespace Brametor.Common.Offerwall.API.Controller
{
    public interface IOfferwallService
    {
        void UpdateBalance();
        void ShowOffers(Action success = null, Action failure = null);
        void SpendPoints(int points, Action success = null, Action failure = null);

        int CurrentLocalPoints { get; }

        event EventHandler ViewOpened;
        event EventHandler ViewClosed;
        event EventHandler<OfferwallBalanceUpdatedEventArgs> BalanceUpdated;
    }
}

/*
 * Stores and reads the last version string shown.
 */
namespace Brametor.Common.WhatIsNew.API
{
    public interface IWhatIsNewGateway
    {
        void SetLastVersionShown(string version);
        string GetLastVersionShown();
    }
}

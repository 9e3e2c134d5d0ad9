using System;
using Brametor.Common.UniqueIdentifier.API;
using UnityEngine;

namespace Brametor.Common.UniqueIdentifier.Impl
{
    /// <summary>
    /// An identifier made on the first run of this install and kept in PlayerPrefs.
    /// </summary>
    public class UniqueIdentifierProvider : IUniqueIdentifierProvider
    {
        private const string PlayerPrefsKeyUniqueIdentifier = "com.lorvovan.common.UniqueIdentifier";

        public string UniqueIdentifier
        {
            get
            {
                if (!PlayerPrefs.HasKey(PlayerPrefsKeyUniqueIdentifier))
                    PlayerPrefs.SetString(PlayerPrefsKeyUniqueIdentifier, Guid.NewGuid().ToString("N"));
                return PlayerPrefs.GetString(PlayerPrefsKeyUniqueIdentifier);
            }
        }
    }
}

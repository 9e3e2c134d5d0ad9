/*
 * A cross-promoted app: its number, an optional required language, and its store link.
 */
using UnityEngine;

namespace Brametor.Common.CrossPromotion.API
{
    public interface ICrossPromotionAd
    {
        Brametor.Common.App.LorvoVanAppNumber AppNumber { get; }
        SystemLanguage? RequiredLanguage { get; }
        string StoreURL { get; }
    }
}

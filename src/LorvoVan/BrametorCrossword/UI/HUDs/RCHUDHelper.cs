/*
 * Adds no behavior to CrosswordHUDHelper; it only forwards the HUD manager and audio manager to
 * the base constructor.
 */
using Brametor.Common.Audio.Impl;
using Brametor.Common.UI.HUDs.API;
using LorvoVan.CrosswordBase.UI.HUDs;

namespace LorvoVan.BrametorCrossword.UI.HUDs
{
    public class RCHUDHelper : CrosswordHUDHelper
    {
        public RCHUDHelper(IHUDManager hudManager, AudioManagerBase audioManager) : base(hudManager, audioManager)
        {
        }
    }
}

/*
 * Builds HUDs: each Show* method instantiates a prefab under a UI root and gets the HUD component
 * from it. It then creates a HUDSetup holding the root's screen size, calls the HUD's Init with
 * its own arguments, shows the HUD through the HUD manager and returns it so the caller can
 * subscribe to its events. The class is abstract, so a subclass supplies the audio and HUD manager
 * through the constructor.
 */
using Brametor.Common.Audio.Impl;
using Brametor.Common.UI.HUDs.API;
using Brametor.Common.UI.HUDs.Impl;
using LorvoVan.CrosswordBase.Model.LookUp.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.HUDs
{
    public abstract class CrosswordHUDHelper : HUDHelper
    {
        protected CrosswordHUDHelper(IHUDManager hudManager, AudioManagerBase audioManager)
            : base(hudManager, audioManager)
        {
        }

        protected override HUDSetup MakeHUDSetup(UIRoot uiRoot)
        {
            // The screen size is the only thing the setup carries, and it is read from the given
            // root each time.
            return new HUDSetup(){ ScreenSize = Brametor.Common.UI.Impl.NGUIHelper.GetScreenSize(uiRoot) };
        }

        public AboutHUD ShowAboutHUD(GameObject uiRoot, GameObject hudPrefab, string appVersion)
        {
            // NGUITools.AddChild instantiates the prefab as a child of uiRoot. The prefab must
            // carry the requested HUD component, and uiRoot must carry a UIRoot.
            var instance = NGUITools.AddChild(uiRoot, hudPrefab);
            var hud = instance.GetComponent<AboutHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            // Init comes before Show. Unity runs Start later than this call, and AboutHUD.Start
            // reads the version that Init stores.
            hud.Init(hudSetup, appVersion);
            HUDManager.Show(hud);
            return hud;
        }

        public UserPositiveNegativeFeedbackHUD ShowUserPositiveNegativeFeedbackHUD(GameObject uiRoot, GameObject hudPrefab)
        {
            var instance = NGUITools.AddChild(uiRoot, hudPrefab);
            var hud = instance.GetComponent<UserPositiveNegativeFeedbackHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            hud.Init(hudSetup);
            HUDManager.Show(hud);
            return hud;
        }

        public LoadPuzzleFullscreenHUD ShowLoadPuzzleFullscreenHUD(GameObject uiRoot, GameObject hudPrefab, string title, string message)
        {
            var instance = NGUITools.AddChild(uiRoot, hudPrefab);
            var hud = instance.GetComponent<LoadPuzzleFullscreenHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            // Title and message are passed straight to the spinner HUD's Init.
            hud.Init(hudSetup, title, message);
            HUDManager.Show(hud);
            return hud;
        }

        public RemoveAdsPrefaceHUD ShowRemoveAdsPrefaceHUD(GameObject uiRoot, GameObject hudPrefab, string price)
        {
            var instance = NGUITools.AddChild(uiRoot, hudPrefab);
            var hud = instance.GetComponent<RemoveAdsPrefaceHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            // The price string is inserted into the buy button's label in the HUD's Start.
            hud.Init(hudSetup, price);
            HUDManager.Show(hud);
            return hud;
        }

        public LookUpAdPrefaceHUD ShowLookUpAdPrefaceHUD(GameObject uiRoot, GameObject hudPrefab, ILookUpParams lookUpParams)
        {
            var instance = NGUITools.AddChild(uiRoot, hudPrefab);
            var hud = instance.GetComponent<LookUpAdPrefaceHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            // The HUD keeps these parameters and shows their clue and pattern when it starts.
            hud.Init(hudSetup, lookUpParams);
            HUDManager.Show(hud);
            return hud;
        }

        public GameplaySettingsHUD ShowGameplaySettingsHUD(GameObject uiRoot, GameObject hudPrefab, GameplaySettingsHUDSetup settings)
        {
            var instance = NGUITools.AddChild(uiRoot, hudPrefab);
            var hud = instance.GetComponent<GameplaySettingsHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            // The HUD keeps this settings object itself and writes the player's toggle and picker
            // choices into it. The caller can read the changes from the same instance.
            hud.Init(hudSetup, settings);
            HUDManager.Show(hud);
            return hud;
        }

        public SuggestPuzzleHUD ShowSuggestPuzzleHUD(GameObject uiRoot, GameObject hudPrefab)
        {
            var instance = NGUITools.AddChild(uiRoot, hudPrefab);
            var hud = instance.GetComponent<SuggestPuzzleHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            hud.Init(hudSetup);
            HUDManager.Show(hud);
            return hud;
        }

        public WalkthroughHUD ShowWalkthroughHUD(GameObject uiRoot, GameObject hudPrefab, WalkthroughHUDDeps deps)
        {
            var instance = NGUITools.AddChild(uiRoot, hudPrefab);
            var hud = instance.GetComponent<WalkthroughHUD>();
            var hudSetup = MakeHUDSetup(uiRoot.GetComponent<UIRoot>());
            hud.Init(hudSetup, deps);
            HUDManager.Show(hud);
            return hud;
        }

    }

}

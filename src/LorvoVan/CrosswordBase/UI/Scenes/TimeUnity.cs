using Brametor.Common.UI.Cells;
using Brametor.Common.UI.DiffableLists.Base;
using Brametor.Common.UI.Label;
using Brametor.Common.UI.TogglableActionButton;
using Brametor.Common.UI.TogglableActionHUD;
using LorvoVan.CrosswordBase.UI.Scenes.CrosswordGameplay;
using LorvoVan.CrosswordBase.UI.UseCases.SetGameplayPreferences.API;
using LorvoVan.CrosswordBase.UseCases.SolvePuzzle.API;
using LorvoVan.Utils.AppFramework;
using LorvoVan.Utils.AppFramework.UseCases;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Scenes {
    /// <summary>
    /// Time units; Minute is the enum default.
    /// </summary>
    enum TimeUnity {
        Minute,
        Hour,
        Day
    }
}

/*
 * Declares a single event, carrying SceneListenerEventArgs, for a scene opening.
 */
using System;

namespace LorvoVan.CrosswordBase.Scenes.API
{
    public interface ISceneListener
    {
        event EventHandler<SceneListenerEventArgs> SceneOpened;
    }
}

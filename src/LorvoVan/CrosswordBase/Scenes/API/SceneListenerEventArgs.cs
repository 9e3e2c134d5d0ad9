/*
 * Event data naming the scene that a SceneOpened notification is about.
 */
using System;

namespace LorvoVan.CrosswordBase.Scenes.API
{
	public class SceneListenerEventArgs : EventArgs
	{
		public readonly CrosswordScene Scene;

		public SceneListenerEventArgs(CrosswordScene scene)
		{
			this.Scene = scene;
		}
	}
}

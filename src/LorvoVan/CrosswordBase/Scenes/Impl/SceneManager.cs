/*
 * Switches between the three crossword scenes through Unity's SceneManager, mapping each
 * CrosswordScene value to its scene name and recording the previous and current scene before every
 * load. Listeners learn of a switch through SceneOpened: OpenScene raises it right after starting
 * the load, while OpenSceneAsync raises it from a coroutine once loading reaches 0.9 progress.
 */
using System;
using System.Collections;
using LorvoVan.CrosswordBase.Scenes.API;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LorvoVan.CrosswordBase.Scenes.Impl
{
	public class SceneManager : ISceneListener
	{
        #region Events

		public event EventHandler<SceneListenerEventArgs> SceneOpened;

        #endregion

        #region Construction
        public SceneManager (bool isLandscape)
		{
		}
        #endregion

        #region Event senders

		protected virtual void OnSceneOpened(SceneListenerEventArgs e)
		{
			var handler = this.SceneOpened;

			if (handler != null)
			{
				handler(this, e);
			}
		}

        #endregion

        #region - ISceneListener

		public void OpenScene(CrosswordScene scene)
		{
			SaveSceneHistory(scene);
			// The load is started but not awaited, so SceneOpened fires before the new scene has
			// loaded.
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(GetSceneName(scene));
			OnSceneOpened(new SceneListenerEventArgs(scene));
		}

		public AsyncOperation OpenSceneAsync(CrosswordScene scene, bool additive = false)
		{
			SaveSceneHistory(scene);

			LoadSceneMode sceneMode = additive ? LoadSceneMode.Additive : LoadSceneMode.Single;

			var asyncOp = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(GetSceneName(scene), sceneMode);
			// The event is raised from WaitForSceneLoad rather than here, so it comes only after
			// loading has progressed.
			new Task(WaitForSceneLoad(asyncOp, scene), true);

			return asyncOp;
		}

        #endregion

        #region ISceneHistory implementation

		public CrosswordScene? PreviousScene { get; private set; }

		public CrosswordScene? CurrentScene { get; private set; }

        #endregion

        #region Private methods

		private void SaveSceneHistory (CrosswordScene newScene)
		{
			// PreviousScene takes the old CurrentScene before it is replaced; both stay null until
			// the first scene is opened.
			PreviousScene = CurrentScene;
			CurrentScene = newScene;
		}

		private string GetSceneName(CrosswordScene scene)
		{
			switch (scene)
			{
				case CrosswordScene.MainMenu:
					return "MainMenu";
				case CrosswordScene.PackMenu:
					return "PackMenu";
				case CrosswordScene.Gameplay:
					return "Gameplay";
			}

			// Values other than the three mapped scenes throw here.
			throw new ArgumentException("scene");
		}

		#endregion

		#region Coroutines

		private IEnumerator WaitForSceneLoad(AsyncOperation asyncOp, CrosswordScene scene)
		{
			// Unity reports 0.9 once loading is done and only activation remains, so the loop
			// waits until then; a null operation raises the event at once.
			while (asyncOp != null && asyncOp.progress < 0.9f)
			{
				yield return null;
			}

			OnSceneOpened(new SceneListenerEventArgs(scene));
		}

        #endregion
    }
}

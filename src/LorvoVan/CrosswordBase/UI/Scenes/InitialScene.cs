/*
 * On Start, opens the main menu through the crossword context's scene manager.
 */
using UnityEngine;
using LorvoVan.CrosswordBase.Context;
using LorvoVan.CrosswordBase.Scenes.API;

namespace LorvoVan.CrosswordBase.UI.Scenes {
	public class InitialScene : MonoBehaviour {

		// Use this for initialization
		void Start () {
			// If no active context exists this returns null, and the next line then throws.
			CrosswordContextBase context = FindObjectOfType<CrosswordContextBase>();
			LorvoVan.CrosswordBase.Scenes.Impl.SceneManager sm = context.SceneManager;

			sm.OpenScene(CrosswordScene.MainMenu);
		}
	}
}

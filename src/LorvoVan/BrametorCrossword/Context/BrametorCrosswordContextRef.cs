/*
 * On Awake, creates the crossword context from the assigned prefab only when FindObjectOfType
 * finds no BrametorCrosswordContext already in the scene.
 */
using UnityEngine;

namespace LorvoVan.BrametorCrossword.Context {
    public class BrametorCrosswordContextRef : MonoBehaviour {
        public BrametorCrosswordContext CrosswordContextPrefab;
        private void Awake() {
            BrametorCrosswordContext brametorCrosswordContext = FindObjectOfType<BrametorCrosswordContext>();

            if (brametorCrosswordContext == null) {
                Instantiate(CrosswordContextPrefab);
            }
        }
    }
}

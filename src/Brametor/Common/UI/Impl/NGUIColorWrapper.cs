/*
 * Copies its public color onto the UIWidget on the same GameObject every frame, in edit mode too.
 * Any change to color, such as from an animation, shows on the widget on the next update.
 */
using UnityEngine;

namespace Brametor.Common.UI.Impl
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(UIWidget))]
    public class NGUIColorWrapper : MonoBehaviour
    {
        #region Data members

        public Color color = Color.white;    // color to apply

        #pragma warning disable 414
        private UIWidget mWidget;
        #pragma warning restore 414

        #endregion

        #region Template methods

        private void Awake()
        {
            // RequireComponent makes Unity add a UIWidget to this GameObject, so this lookup finds
            // one.
            this.mWidget = this.GetComponent<UIWidget>();
        }

        private void Update()
        {
            // Written every frame, so any color set directly on the widget is overwritten.
            this.mWidget.color = this.color;
        }

        #endregion
    }
}

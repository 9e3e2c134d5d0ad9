using UnityEngine;

namespace Brametor.Common.UI.Impl
{
    public static class NGUIHelper
    {
        #region API

        /// <summary>
        /// Returns the screen size in UIRoot units. For example, activeHeight 640 on a 1280×720
        /// screen gives a ratio of 0.889 and a size of 1138×640.
        /// </summary>
        public static Vector2 GetScreenSize(UIRoot uiRoot)
        {
            // NOTE: UI dimentions don't dependent on the actual resolution, but rather the one defined in the
            // UIRoot/Manual Height...
            float unitToPixelRatio = (float)uiRoot.activeHeight / (float)Screen.height;

            // Rounding up keeps overlays from falling a unit short of the screen edge.
            float screenWidth = Mathf.Ceil(Screen.width * unitToPixelRatio);
            float screenHeight = Mathf.Ceil(Screen.height * unitToPixelRatio);
            return new Vector2(screenWidth, screenHeight);
        }

        #endregion
    }
}

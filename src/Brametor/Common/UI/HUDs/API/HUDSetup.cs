using UnityEngine;

namespace Brametor.Common.UI.HUDs.API
{
    // Auxiliary class that holds all the common data necessary to initialize any of the HUD classes.
    public class HUDSetup
    {
        /// <summary>
        /// Size of the screen in UI units, used to fit the overlay and its collider.
        /// </summary>
        public Vector2 ScreenSize;
    }
}

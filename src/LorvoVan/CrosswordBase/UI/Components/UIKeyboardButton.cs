using LorvoVan.CrosswordBase.UI.Components;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Components
{
	/// <summary>
	/// Represents an UI button in a UI keyboard.
	/// </summary>
	public class UIKeyboardButton : MonoBehaviour
    {
		/// <summary>
		/// Event to be executed when the user generates an input event 
		/// for this button. Normally this is configured externally.
		/// </summary>
		public EventDelegate OnClick;

		/// <summary>
		/// Triggers execution of <see cref="OnClick"/>.
		/// </summary>
		public void HandleClick()
		{
			// A button with no OnClick configured has a null OnClick, and a click then does
			// nothing.
			if (OnClick != null)
			{
				OnClick.Execute();
			}
		}
	}
}

using LorvoVan.CrosswordBase.Audio;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Components
{
	/// <summary>
	/// Manages the sound to played upon pressing an UI keyboard button.
	/// This component must be configured externally to be triggered by the player's input.
	/// This implementation plays a keyboard navigation sound.
	/// </summary>
	public class UIKeyboardButtonSoundNavigate : MonoBehaviour
	{
		/// <summary>
		/// Triggers playing of the navigation sound.
		/// </summary>
		public void HandlePress()
		{
			// This assumes CrosswordAudioManager.Instance exists whenever a navigation key is
			// pressed; the sound needs no state from this component.
			CrosswordAudioManager.Instance.PlayKeyboardNavigate();
		}
	}
}

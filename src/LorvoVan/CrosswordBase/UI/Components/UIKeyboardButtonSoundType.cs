using LorvoVan.CrosswordBase.Audio;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Components
{
	/// <summary>
	/// Manages the sound to played upon pressing an UI keyboard button.
	/// This component must be configured externally to be triggered by the player's input.
	/// This implementation plays a keyboard type sound.
	/// </summary>
	public class UIKeyboardButtonSoundType : MonoBehaviour
    {
		/// <summary>
		/// Triggers playing of the type sound.
		/// </summary>
		public void HandlePress()
		{
			// This assumes CrosswordAudioManager.Instance exists whenever a typing key is pressed;
			// nothing else on the key is read.
			CrosswordAudioManager.Instance.PlayKeyboardType();
		}
	}
}

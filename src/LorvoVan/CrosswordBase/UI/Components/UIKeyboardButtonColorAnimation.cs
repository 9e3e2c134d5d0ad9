using System.Collections;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Components
{
	/// <summary>
	/// Manages color animation setup for an UI button in an UI keyboard.
	/// This component must be configured externally to be triggered by the player's input.
	/// </summary>
	public class UIKeyboardButtonColorAnimation : MonoBehaviour
	{
		/// <summary>
		/// The button's background sprite.
		/// </summary>
		public UISprite Background;
		/// <summary>
		/// The button's label.
		/// </summary>
		public UILabel Label;
		/// <summary>
		/// The background color to use while the button is selected (pressed).
		/// </summary>
		public Color BackgroundSelectedColor;
		/// <summary>
		/// The label text color to use while the button is selected (pressed).
		/// </summary>
		public Color LabelSelectedColor;

		/// <summary>
		/// Stores the button's background color set externally, so we can
		/// revert to it once the user input sequence is complete.
		/// </summary>
		private Color BackgroundDefaultColor;
		/// <summary>
		/// Stores the button's label color set externally, so we can
		/// revert to it once the user input sequence is complete.
		/// </summary>
		private Color LabelDefaultColor;

		/// <summary>
		/// Called by <see cref="UnityEngine"/> when this object instance is created.
		/// </summary>
		private void Awake()
		{
			// These are captured once, before any press, so a release restores whatever colours
			// were set in the inspector.
			BackgroundDefaultColor = Background.color;
			LabelDefaultColor = Label.color;
		}

		/// <summary>
		/// Restores this button's state to before triggering the color animation.
		/// This coroutine waits an end o' frame so that the color animations are
		/// overriden by our logic.
		/// </summary>
		private IEnumerator RevertToDefaultColors()
		{
			// Waiting until the end of the frame lets this restore run after any other colour
			// change made in the same frame, so the default colours win.
			yield return new WaitForEndOfFrame();
			Background.color = BackgroundDefaultColor;
			Label.color = LabelDefaultColor;
		}

		/// <summary>
		/// Triggers execution of the color animation.
		/// </summary>
		public void HandlePress()
		{
			Background.color = BackgroundSelectedColor;
			Label.color = LabelSelectedColor;
		}

		/// <summary>
		/// Triggers resumption of original button state.
		/// </summary>
		public void HandleRelease()
		{
			// The restore is deferred through the coroutine, whereas HandlePress applies the
			// selected colours at once.
			StartCoroutine(RevertToDefaultColors());
		}
	}
}

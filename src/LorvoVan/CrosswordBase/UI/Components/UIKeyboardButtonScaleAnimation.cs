using System.Collections;
using Brametor.Common.Device;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Components
{
	/// <summary>
	/// Manages scale animation setup for an UI button in an UI keyboard.
	/// This component must be configured externally to be triggered by the player's input.
	/// </summary>
	public class UIKeyboardButtonScaleAnimation : MonoBehaviour
	{
		/// <summary>
		/// The button's label.
		/// </summary>
		public UILabel Label;
		/// <summary>
		/// Animation component to handle button scaling.
		/// </summary>
		public TweenHeight TweenHeight;
		/// <summary>
		/// Font size of the Label upon starting scale animation.
		/// </summary>
		public int SelectedFontSize;

		/// <summary>
		/// Stores Label's font size set externally so we can revert to it
		/// once the user input sequence is complete.
		/// </summary>
		private int defaultFontSize;
		/// <summary>
		/// Stores wether we will perform scale animation or not, depending on device type.
		/// </summary>
		private bool shouldAnimate;

		/// <summary>
		/// Called by <see cref="UnityEngine"/> when this object instance is created.
		/// </summary>
		private void Awake()
		{
			// This is decided once, in Awake; on tablets, press and release change nothing.
			shouldAnimate = !DeviceHelper.IsTablet;
			// This is read before any press, so a release restores the inspector font size.
			defaultFontSize = Label.fontSize;
		}

		/// <summary>
		/// Restores this button's state to before triggering the scale animation.
		/// This coroutine waits an end o' frame so that the scale animation is
		/// overriden by our logic.
		/// </summary>
		private IEnumerator RevertToDefaultSetup()
		{
			yield return new WaitForEndOfFrame();
			Label.fontSize = defaultFontSize;
			TweenHeight.PlayReverse();
			yield return new WaitForEndOfFrame();
			// Anchors refresh every frame only from the press until one frame after the reverse
			// tween starts; after that they go back to updating on start.
			Label.updateAnchors = UIRect.AnchorUpdate.OnStart;
		}

		/// <summary>
		/// Triggers execution of the scale animation.
		/// </summary>
		public void HandlePress()
		{
			if (shouldAnimate)
			{
				Label.fontSize = SelectedFontSize;
				// Updating anchors every frame keeps the label positioned while TweenHeight
				// changes the button height.
				Label.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
				TweenHeight.PlayForward();
			}
		}

		/// <summary>
		/// Triggers resumption of original button state.
		/// </summary>
		public void HandleRelease()
		{
			if (shouldAnimate)
			{
				StartCoroutine(RevertToDefaultSetup());
			}
		}
	}
}

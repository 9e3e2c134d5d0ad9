using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Appearance
{
	/// <summary>
	/// The gameplay screen's background colour for the Classic and Modern appearances; setting
	/// Current paints the widget on this object.
	/// </summary>
	public class UIGameplayAppearance : MonoBehaviour
	{
		public Color Classic = new Color(0.93f, 0.93f, 0.9f);
		public Color Modern = new Color(0.1f, 0.11f, 0.14f);

		private Color current;

		public Color Current
		{
			get { return current; }
			set
			{
				current = value;
				var background = GetComponent<UIWidget>();
				if (background != null)
					background.color = value;
			}
		}
	}
}

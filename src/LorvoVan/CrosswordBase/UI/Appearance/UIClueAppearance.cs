using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Appearance
{
	/// <summary>
	/// Colours of a clue: its number, plain or solved, and its across or down marker.
	/// </summary>
	public class UIClueAppearance : MonoBehaviour
	{
		public Color NumberColorDefault = new Color(0.2f, 0.2f, 0.2f);
		public Color NumberColorCorrect = new Color(0.1f, 0.6f, 0.2f);
		public Color Across = new Color(1f, 0.8f, 0.2f);
		public Color Down = new Color(0.45f, 0.75f, 1f);
	}
}

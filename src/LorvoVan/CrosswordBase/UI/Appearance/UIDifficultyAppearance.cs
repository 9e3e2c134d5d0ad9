/*
 * Chooses a colour for a pack's difficulty text by matching it exactly against the
 * PackDifficultyConstants strings.
 */
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Appearance
{
	/// <summary>
	/// A colour for each pack difficulty.
	/// </summary>
	public class UIDifficultyAppearance : MonoBehaviour
	{
		public Color Easy = new Color(0.3f, 0.75f, 0.35f);
		public Color Medium = new Color(0.95f, 0.7f, 0.2f);
		public Color Hard = new Color(0.9f, 0.4f, 0.2f);
		public Color VeryHard = new Color(0.75f, 0.15f, 0.25f);

		public Color GetColor(string difficulty)
		{
			switch (difficulty)
			{
				case PackDifficultyConstants.VeryHard:
					return VeryHard;
				case PackDifficultyConstants.Hard:
					return Hard;
				case PackDifficultyConstants.Medium:
					return Medium;
				// "Easy", null, and any unknown or differently cased text all land here and get
				// the Easy colour.
				default:
					return Easy;
			}
		}
	}
}

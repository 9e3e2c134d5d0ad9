/*
 * Holds two inspector-editable palettes of white-square colours and exposes each colour as a
 * property that reads the active palette at the moment it is called. Current defaults to Classic
 * until it is set, and setting it to null also falls back to Classic. Nothing is cached, so code
 * that re-reads these properties after a palette switch gets the new colours.
 */
using System;
using UnityEngine;

namespace LorvoVan.CrosswordBase.UI.Appearance
{
	/// <summary>
	/// Colours of the grid's white squares. Every colour is read from the current palette, Classic or
	/// Modern, so switching Current and updating the cells recolours the board.
	/// </summary>
	public class UIWhiteSquareCellAppearance : MonoBehaviour
	{
		/// <summary>
		/// Marked Serializable so Unity saves and shows each palette's fields in the inspector of
		/// this component.
		/// </summary>
		[Serializable]
		public class Palette
		{
			public Color BackgroundDefault;
			public Color BackgroundDefaultHighlighted;
			public Color BackgroundIncorrectTop;
			public Color BackgroundIncorrectBottom;
			public Color SelectedAcross;
			public Color SelectedDown;
			public Color HighlightAcross;
			public Color HighlightDown;
			public Color LetterDefault;
			public Color LetterIncorrect;
			public Color NumberDefault;
			public Color NumberIncorrect;
			public float HighlightSecondaryAlpha;
		}

		/// <summary>
		/// These defaults apply until overridden in the inspector.
		/// </summary>
		public Palette Classic = new Palette
		{
			BackgroundDefault = new Color(1f, 1f, 1f),
			BackgroundDefaultHighlighted = new Color(1f, 0.97f, 0.8f),
			BackgroundIncorrectTop = new Color(1f, 0.75f, 0.75f),
			BackgroundIncorrectBottom = new Color(0.95f, 0.45f, 0.45f),
			SelectedAcross = new Color(1f, 0.8f, 0.2f),
			SelectedDown = new Color(0.45f, 0.75f, 1f),
			HighlightAcross = new Color(1f, 0.93f, 0.6f),
			HighlightDown = new Color(0.75f, 0.88f, 1f),
			LetterDefault = new Color(0f, 0f, 0f),
			LetterIncorrect = new Color(0.8f, 0f, 0f),
			NumberDefault = new Color(0.3f, 0.3f, 0.3f),
			NumberIncorrect = new Color(0.8f, 0f, 0f),
			HighlightSecondaryAlpha = 0.5f
		};

		public Palette Modern = new Palette
		{
			BackgroundDefault = new Color(0.16f, 0.18f, 0.22f),
			BackgroundDefaultHighlighted = new Color(0.22f, 0.25f, 0.3f),
			BackgroundIncorrectTop = new Color(0.55f, 0.2f, 0.25f),
			BackgroundIncorrectBottom = new Color(0.45f, 0.12f, 0.18f),
			SelectedAcross = new Color(0.2f, 0.8f, 0.7f),
			SelectedDown = new Color(0.6f, 0.45f, 0.95f),
			HighlightAcross = new Color(0.15f, 0.45f, 0.42f),
			HighlightDown = new Color(0.35f, 0.28f, 0.55f),
			LetterDefault = new Color(0.95f, 0.95f, 0.95f),
			LetterIncorrect = new Color(1f, 0.45f, 0.45f),
			NumberDefault = new Color(0.7f, 0.7f, 0.75f),
			NumberIncorrect = new Color(1f, 0.45f, 0.45f),
			HighlightSecondaryAlpha = 0.6f
		};

		/// <summary>
		/// Stays null until a palette is assigned.
		/// </summary>
		private Palette current;

		public Palette Current
		{
			// A null Current falls back to Classic, so every getter below always has a palette to
			// read.
			get { return current ?? Classic; }
			set { current = value; }
		}

		/// <summary>
		/// Each getter reads Current on every call; for example, after Current = Modern,
		/// BackgroundDefault returns (0.16, 0.18, 0.22).
		/// </summary>
		public Color BackgroundDefault { get { return Current.BackgroundDefault; } }
		public Color BackgroundDefaultHighlighted { get { return Current.BackgroundDefaultHighlighted; } }
		public Color BackgroundIncorrectTop { get { return Current.BackgroundIncorrectTop; } }
		public Color BackgroundIncorrectBottom { get { return Current.BackgroundIncorrectBottom; } }
		public Color SelectedAcross { get { return Current.SelectedAcross; } }
		public Color SelectedDown { get { return Current.SelectedDown; } }
		public Color HighlightAcross { get { return Current.HighlightAcross; } }
		public Color HighlightDown { get { return Current.HighlightDown; } }
		public Color LetterDefault { get { return Current.LetterDefault; } }
		public Color LetterIncorrect { get { return Current.LetterIncorrect; } }
		public Color NumberDefault { get { return Current.NumberDefault; } }
		public Color NumberIncorrect { get { return Current.NumberIncorrect; } }
		/// <summary>
		/// The default value is 0.5 in Classic and 0.6 in Modern.
		/// </summary>
		public float HighlightSecondaryAlpha { get { return Current.HighlightSecondaryAlpha; } }

		/// <summary>
		/// Transparent, and the same in both palettes.
		/// </summary>
		public Color None { get { return Color.clear; } }
	}
}

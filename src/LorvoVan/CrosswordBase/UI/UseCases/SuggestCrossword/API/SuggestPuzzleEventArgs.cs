/*
 * Event args carrying puzzle suggestions as a string-keyed dictionary; the constructor stores the
 * caller's dictionary reference, not a copy.
 */
using System;
using System.Collections.Generic;

namespace LorvoVan.CrosswordBase.UI.UseCases.SuggestCrossword.API
{
	/// <summary>
	/// Contains the puzzle suggestions data
	/// </summary>
	public class SuggestPuzzleEventArgs : EventArgs
	{
		public readonly Dictionary<string, object> Suggestions;

		public SuggestPuzzleEventArgs(Dictionary<string, object> suggestions)
		{
			Suggestions = suggestions;
		}
	}
}

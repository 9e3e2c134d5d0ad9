using System;
using LorvoVan.CrosswordBase.Model.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.API
{
	/// <summary>
	/// Event args signaling when an item is revealed for a puzzle.
	/// </summary>
	public class RevealItemEventArgs : EventArgs
	{
		public readonly InventoryItem Item;

		public RevealItemEventArgs(InventoryItem item)
		{
			Item = item;
		}
	}
}

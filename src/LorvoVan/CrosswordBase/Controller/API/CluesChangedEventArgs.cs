/*
 * Event data holding the main and secondary clues; the constructor does no null checks, so either
 * may be null.
 */
using System;
using LorvoVan.CrosswordBase.Controller.API.Clue;

namespace LorvoVan.CrosswordBase.Controller.API
{
	public class CluesChangedEventArgs : EventArgs
	{
		public readonly IGameClue MainClue;
		public readonly IGameClue SecondaryClue;

		public CluesChangedEventArgs(IGameClue mainClue, IGameClue secondaryClue)
		{
			MainClue = mainClue;
			SecondaryClue = secondaryClue;
		}
	}
}

/*
 * Describes a game to start: the puzzle's metadata, plus whether the game is scorable and
 * playable, all fixed at construction.
 */
using System;
using JetBrains.Annotations;
using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Model.Metadata.API;

namespace LorvoVan.CrosswordBase.Controller.Impl
{
	public abstract class GameIntent : IGameIntent
	{
		protected GameIntent([NotNull] ICrosswordPuzzleMetadata puzzleMetadata, bool scorable, bool playable)
		{
			// Null metadata fails here at runtime rather than later when it is used, despite the
			// annotation alone.
			if (puzzleMetadata == null)
			{
				throw new ArgumentNullException("puzzleMetadata");
			}

			PuzzleMetadata = puzzleMetadata;
			Scorable = scorable;
			Playable = playable;
		}

		public ICrosswordPuzzleMetadata PuzzleMetadata { get; private set; }
		public bool Scorable { get; private set; }	
		public bool Playable { get; private set; }
		public override string ToString()
		{
			return string.Format("[GameIntent: PuzzleMetadata={0}, Scorable={1}, Playable={2}]", PuzzleMetadata, Scorable, Playable);
		}
	}
}

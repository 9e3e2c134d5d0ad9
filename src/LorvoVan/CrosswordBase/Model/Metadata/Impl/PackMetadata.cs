/*
 * Mutable metadata for a pack that derives its Completed flag and FillProgress from its puzzles.
 * Assigning PuzzleMetadatas moves the change handlers from the old puzzles to the new ones, so
 * later progress or completion changes on any of them recompute the pack values. Assignment alone
 * does not recompute them. Offset and SortPosition feed the number sort.
 */
using System;
using System.Collections.Generic;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Model.Metadata.API;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using System.Linq;
using LorvoVan.CrosswordBase.Model.Packs.Impl;

namespace LorvoVan.CrosswordBase.Model.Metadata.Impl
{
    public class PackMetadata : IPackMetadata
    {
        private IList<ICrosswordPuzzleMetadata> _puzzleMetadatas;

        public PackMetadata()
        {
            Extra = new PackExtra();
        }

        public string PackId { get; set; }
        public int Number { get; set; }
        public string Title { get; set; }
        public string Size { get; set; }
        public IPackExtra Extra { get; private set; }
        public bool Opened { get; set; }
        public string Difficulty { get; set; }
        public string Shape { get; set; }
        public int Offset { get; set; }
        public int SortPosition { get; set; }
        
        public IList<ICrosswordPuzzleMetadata> PuzzleMetadatas
        {
            get
            {
                return _puzzleMetadatas;
            }
            set
            {
                // Handlers are removed before the list is replaced so the old puzzles stop
                // updating this pack; only puzzles in the list at assignment are subscribed, and
                // items added to it later are not.
                UnregisterForPuzzleMetadatasEvents();
                _puzzleMetadatas = value;
                RegisterForPuzzleMetadatasEvents();
            }
        }

        public bool Completed { get; set; }
        public int FillProgress { get; set; }
        
        public void UpdateCompleted()
        {
            if (
                (PuzzleMetadatas != null)
            )
            {
                // An empty list gives 0 == 0, so a pack with no puzzles counts as completed; a
                // null list leaves Completed unchanged.
                var totalPuzzlesCount = PuzzleMetadatas.Count;
                var completedPuzzlesCount = PuzzleMetadatas.Where(pm => pm.Completed).Count();
                Completed = (completedPuzzlesCount == totalPuzzlesCount);
            }
        }
        
        public void UpdateFillProgress()
        {
            if (PuzzleMetadatas != null)
            {
                // The float division happens before truncation: progress 50, 0 and 0 sums to 50,
                // and 50 / 3 = 16.67 becomes 16.
                var totalPuzzles = (float) PuzzleMetadatas.Count;
                var progressSum = PuzzleMetadatas.Sum(pm => pm.FillProgress);
                var fillProgress = (int)(progressSum / totalPuzzles);
                // This keeps any started pack above zero. Progress 1, 0 and 0 gives 0.33, which
                // truncates to 0 and is raised to 1, so a 1-to-100 progress filter still finds the
                // pack.
                if (fillProgress == 0 && progressSum > 0)
                {
                    fillProgress = 1;
                }
                FillProgress = fillProgress;
            }
        }
        
        private void RegisterForPuzzleMetadatasEvents()
        {
            if (_puzzleMetadatas != null)
            {
                foreach (var puzzleMetadata in _puzzleMetadatas)
                {
                    puzzleMetadata.FillProgressChanged += HandlePuzzleFillProgressChanged;
                    puzzleMetadata.CompletedChanged += HandlePuzzleCompletedChanged;
                }
            }
        }
        
        private void UnregisterForPuzzleMetadatasEvents()
        {
            if (_puzzleMetadatas != null)
            {
                foreach (var puzzleMetadata in _puzzleMetadatas)
                {
                    puzzleMetadata.FillProgressChanged -= HandlePuzzleFillProgressChanged;
                    puzzleMetadata.CompletedChanged -= HandlePuzzleCompletedChanged;
                }
            }
        }
        
        /// <summary>
        /// Recomputes the pack value from every puzzle, not just the sender.
        /// </summary>
        private void HandlePuzzleFillProgressChanged(object sender, EventArgs e)
        {
            UpdateFillProgress();
        }
        
        private void HandlePuzzleCompletedChanged(object sender, EventArgs e)
        {
            UpdateCompleted();
        }

        public override string ToString()
		{
			return string.Format("[PackMetadata: PackId={0}, Number={1}, Title={2}, Size={3}, Extra={4}, Opened={5}, Difficulty={6}, Shape={7}, Offset={8}, SortPosition={9}, PuzzleMetadatas={10}, Completed={11}, FillProgress={12}]", PackId, Number, Title, Size, Extra, Opened, Difficulty, Shape, Offset, SortPosition, PuzzleMetadatas.Print(), Completed, FillProgress);
		}

		#region Equality members
		
		public bool Equals(IPackMetadata packMetadata)
		{
			if (ReferenceEquals(packMetadata, null))
			{
				return false;
			}
			// Progress, completion and puzzles are ignored; Extra is compared by its own Equals.
			return Equals(PackId, packMetadata.PackId)
				&& Equals(Number, packMetadata.Number)
				&& Equals(Title, packMetadata.Title)
				&& Equals(Extra, packMetadata.Extra);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as IPackMetadata);
		}

		public override int GetHashCode()
		{
			// Only PackId is hashed, and Equals also compares it, so equal packs hash alike.
			return PackId.GetHashCode();
		}

		#endregion
	}
}

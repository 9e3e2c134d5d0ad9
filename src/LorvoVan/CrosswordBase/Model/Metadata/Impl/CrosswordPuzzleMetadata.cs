/*
 * Mutable metadata for one puzzle whose FillProgress and Completed setters raise change events
 * only when the value really changes; PackMetadata subscribes to these events to keep its pack
 * totals current. Equality covers the id, number, title and progress fields, while the hash uses
 * only the id and number.
 */
using System;
using LorvoVan.CrosswordBase.Model.Metadata.API;

namespace LorvoVan.CrosswordBase.Model.Metadata.Impl
{
    public class CrosswordPuzzleMetadata : ICrosswordPuzzleMetadata
	{
		/// <summary>
		/// Backing fields let the setters compare the old and new values before they raise an
		/// event.
		/// </summary>
		private int _fillProgress;
		private bool _completed;

		public CrosswordPuzzleMetadata()
		{
			Extra = new PuzzleExtra();
		}

		public string PuzzleId { get; set; }
		public int PuzzleNumber { get; set; }
        public string Title { get; set; }
		public string Author { get; set; }
		public bool Locked { get; set; }
        public int CompleteCount { get; set; }
		public int Score { get; set; }
        public int TotalTimeMs { get; set; }
        public PuzzleExtra Extra { get; private set; }
        
        public int FillProgress
        {
            get
            {
                return _fillProgress;
            }
            set
            {
                // Setting the same value again raises nothing, so listeners such as PackMetadata
                // recompute only on a real change.
                if (_fillProgress != value)
                {
                    _fillProgress = value;
                    OnFillProgressChanged(EventArgs.Empty);
                }
            }
        }

        public bool Completed
        {
            get
            {
                return _completed;
            }
            set
            {
                if (_completed != value)
                {
                    _completed = value;
                    OnCompletedChanged(EventArgs.Empty);
                }
            }
        }

        public event EventHandler FillProgressChanged;
		public event EventHandler CompletedChanged;

        protected void OnFillProgressChanged(EventArgs e)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot lead to a call on null.
            var eh = FillProgressChanged;
            if (eh != null)
            {
                eh(this, e);
            }
        }
        
        protected void OnCompletedChanged(EventArgs e)
        {
            var eh = CompletedChanged;
            if (eh != null)
            {
                eh(this, e);
            }
        }

        public override string ToString()
		{
			return string.Format("[CrosswordPuzzleMetadata: PuzzleId={0}, PuzzleNumber={1}, Title={2}, Author={3}, Locked={4}, CompleteCount={5}, FillProgress={6}, Completed={7}, Score={8}, TotalTimeMs={9}, Extra={10}]", PuzzleId, PuzzleNumber, Title, Author, Locked, CompleteCount, FillProgress, Completed, Score, TotalTimeMs, Extra);
		}

		#region Equality members
		
		public bool Equals(ICrosswordPuzzleMetadata puzzleMetadata)
		{
			if (ReferenceEquals(puzzleMetadata, null))
			{
				return false;
			}
			// Author, TotalTimeMs and Extra are not compared, so two puzzles that differ only in
			// those count as equal.
			return
				Equals(PuzzleId, puzzleMetadata.PuzzleId)
					&& Equals(PuzzleNumber, puzzleMetadata.PuzzleNumber)
					&& Equals(Title, puzzleMetadata.Title)
					&& Equals(Locked, puzzleMetadata.Locked)
					&& Equals(CompleteCount, puzzleMetadata.CompleteCount)
					&& Equals(Score, puzzleMetadata.Score)
					&& Equals(FillProgress, puzzleMetadata.FillProgress)
					&& Equals(Completed, puzzleMetadata.Completed);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as ICrosswordPuzzleMetadata);
		}

		public override int GetHashCode()
		{
			int hash = 17;
			// Only PuzzleId and PuzzleNumber feed the hash; both also take part in Equals, so
			// equal objects get equal hashes.
			hash = hash * 23 + PuzzleId.GetHashCode();
			hash = hash * 23 + PuzzleNumber;
			return hash;
		}

		#endregion
	}
}

/*
 * Plain mutable record of a local user's identity, purchases, gameplay options and progress. Every
 * member is an auto-property with no checks, so collections and strings stay null until a caller
 * sets them.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.API;
using LorvoVan.CrosswordBase.Model.Filters.API;

namespace LorvoVan.CrosswordBase.Model.Impl
{
    public class LocalUser : ILocalUser
    {
        public LocalUser()
        {
        }

        public string UserID { get; set; }
        public IList<string> ProductsIds { get; set; }

        public IList<string> PackIds { get; set; }

		public ShowPacksFilter ShowPacksFilter { get; set; }

        public string LastPlayedPackId { get; set; }
        public string LastPlayedPuzzleId { get; set; }

        public bool TimerEnabled { get; set; }
        public bool CellAnimationsEnabled { get; set; }
        public bool SkipFilledCells { get; set; }
		public bool ShowAnswerLength { get; set; }
		public bool LockCorrectWords { get; set; }
        public bool ShowErrors { get; set; }

        public int TotalScore { get; set; }

		/// <summary>
		/// Held as a plain string rather than as a look-up source object.
		/// </summary>
		public string LookUpSource { get; set; }
		
		public string GameplayAppearance { get; set; }
    }
}

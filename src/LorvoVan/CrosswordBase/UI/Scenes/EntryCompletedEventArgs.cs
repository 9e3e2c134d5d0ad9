/*
 * Event data for a completed entry that flags whether every entry is now completed.
 */
using System;

namespace LorvoVan.CrosswordBase.UI.Scenes {
	public class EntryCompletedEventArgs : EventArgs {
		public readonly bool AllEntriesCompleted;

		public EntryCompletedEventArgs(bool allEntriesCompleted) {
			AllEntriesCompleted = allEntriesCompleted;
		}
	}
}

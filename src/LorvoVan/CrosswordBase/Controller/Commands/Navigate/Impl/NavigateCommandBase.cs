/*
 * Shared machinery for crossword cursor commands: each subclass's Do picks a destination cell and
 * orientation and hands it to the output port through Select. One-cell steps inside an entry come
 * from GetNextCellInCurrentEntry and GetPreviousCellInCurrentEntry. Longer jumps come from
 * GetDestination, which reads the subclass's Setup once and scans entries in a fixed order of
 * passes, returning an OrientedNavigation. The Setup flags decide which cells count as candidates,
 * whether the first or last candidate is taken, and which entry is skipped. If no pass finds a
 * cell, the cursor stays on its cell, possibly with the orientation flipped.
 */
using System.Collections.Generic;
using System.Linq;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Controller.Impl;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;
using LorvoVan.CrosswordBase.Model.Entities.API;

namespace LorvoVan.CrosswordBase.Controller.Commands.Navigate.Impl
{
	public abstract class NavigateCommandBase
	{
		/// <summary>
		/// Captured once at construction; Do, Setup and GetDestination all work from these values
		/// rather than from anything read later.
		/// </summary>
		protected readonly GameWhiteSquareCell CurrentSelectedCell;
		protected readonly EntryOrientation CurrentOrientation;
		protected readonly GamePuzzle GamePuzzle;
		private readonly INavigateCommandOutputPort outputPort;

		public abstract void Do();
		/// <summary>
		/// Subclasses build a fresh instance on each get, so its fields can depend on
		/// CurrentSelectedCell and CurrentOrientation.
		/// </summary>
		protected abstract NavigateCommandSetup Setup { get; }

		protected NavigateCommandBase ( GamePuzzle gamePuzzle, EntryOrientation currentOrientation, GameWhiteSquareCell currentSelectedCell, INavigateCommandOutputPort outputPort ) {
			GamePuzzle = gamePuzzle;
			CurrentOrientation = currentOrientation;
			CurrentSelectedCell = currentSelectedCell;
			this.outputPort = outputPort;
		}

		/// <summary>
		/// A null orientation keeps CurrentOrientation, so a caller that passes only a cell leaves
		/// the direction unchanged.
		/// </summary>
		protected void Select ( IGameCell cell, EntryOrientation? orientation = null ) {
			outputPort.Select( cell, orientation.HasValue ? orientation.Value : CurrentOrientation );
		}

		// --- Operating at the current orientation:

		protected OrientedNavigation GetNextCellInCurrentEntry ( EntryOrientation srcOrientation, GameWhiteSquareCell srcCell ) {
			// Returns null when srcCell is the entry's last cell: in a 5-cell entry, index 2 gives
			// cell 3, while index 4 gives null so the caller can fall back to a wider search.
			GameEntry parentEntry = ParentEntry( srcCell, srcOrientation );
			int indexInParent = IndexInParentEntry( srcCell, srcOrientation );

			if ( indexInParent < parentEntry.Cells.Count - 1 ) {
				return new OrientedNavigation( parentEntry, parentEntry.Cells[ indexInParent + 1 ], srcOrientation );
			}
			return null;
		}


		protected OrientedNavigation GetPreviousCellInCurrentEntry ( EntryOrientation srcOrientation, GameWhiteSquareCell srcCell ) {
			// Mirror of the forward step: index 0 yields null, and any other index yields the cell
			// just before it.
			GameEntry parentEntry = ParentEntry( srcCell, srcOrientation );
			int indexInParent = IndexInParentEntry( srcCell, srcOrientation );

			if ( indexInParent > 0 ) {
				return new OrientedNavigation( parentEntry, parentEntry.Cells[ indexInParent - 1 ], srcOrientation );
			}
			return null;
		}


		// High-level helpers:

		protected IList<GameEntry> Entries ( EntryOrientation orientation ) {
			// Any orientation other than Across maps to the down list.
			return orientation == EntryOrientation.Across ? GamePuzzle.AcrossEntries : GamePuzzle.DownEntries;
		}

		protected GameEntry ParentEntry ( GameWhiteSquareCell cell, EntryOrientation orientation ) {
			return orientation == EntryOrientation.Across ? cell.ParentAcrossEntry : cell.ParentDownEntry;
		}

		protected int IndexInParentEntry ( GameWhiteSquareCell cell, EntryOrientation orientation ) {
			// Throws if the cell has no index for that orientation, so the cell must belong to an
			// entry in the orientation passed.
			return orientation == EntryOrientation.Across ? cell.ParentAcrossEntryIndex.Value : cell.ParentDownEntryIndex.Value;
		}


		protected EntryOrientation Toggle ( EntryOrientation orientation ) {
			// Flips 0 and 1, since (0+1)%2 is 1 and (1+1)%2 is 0; this relies on the two
			// orientations having those underlying values.
			return ( EntryOrientation ) ( ( ( int ) orientation + 1 ) % 2 );
		}

		// --- Seeking a destination at the opposite orientation:

		protected OrientedNavigation GetDestination ( EntryOrientation srcOrientation, GameWhiteSquareCell srcCell ) {
			// Held in a local so that every pass below sees the same setup object.
			NavigateCommandSetup setup = Setup;

			IList<GameEntry> srcEntries = Entries( srcOrientation );
			GameEntry srcParent = ParentEntry( srcCell, srcOrientation );
			// Position of the current entry in its orientation's list; the passes below split that
			// list into the entries after it and the entries before it.
			int srcParentIndex = srcEntries.IndexOf( srcParent );
			int srcIndexInParent = IndexInParentEntry( srcCell, srcOrientation );


			EntryOrientation destOrientation = Toggle( srcOrientation );
			IList<GameEntry> destEntries = Entries( destOrientation );


			// Forward order: the rest of the current entry after the cursor, then later entries of
			// the same orientation, then every entry of the other orientation, then earlier
			// entries of the same orientation.
			if ( setup.Direction == NavigationDirection.Forward ) {
				OrientedNavigation destination = null;

				// Let's try to find a destination at the same entry, ahead
				if ( setup.EntryToAvoid != srcParent ) {
					// The range srcParentIndex..srcParentIndex holds only the current entry, and
					// cellLowerIndex srcIndexInParent+1 drops the cursor and every cell before it;
					// at the entry's last cell nothing remains.
					destination = GetDestination( setup, srcEntries, srcOrientation, srcParentIndex, srcParentIndex, srcIndexInParent + 1 );
					if ( destination != null ) {
						return destination;
					}
				}

				// Let's try to find a destination with the same orientation, ahead
				destination = GetDestination( setup, srcEntries, srcOrientation, srcParentIndex + 1, srcEntries.Count - 1, 0 );
				// If the current entry is last in its list, the range above is empty, so this
				// yields null and the search moves on.
				if ( destination != null ) {
					return destination;
				}

				// Let's try to find a destination at the opposite orientation
				destination = GetDestination( setup, destEntries, destOrientation, 0, destEntries.Count - 1, 0 );
				if ( destination != null ) {
					return destination;
				}

				// Let's try to find a destination with the same orientation
				destination = GetDestination( setup, srcEntries, srcOrientation, 0, srcParentIndex - 1, 0 );
				if ( destination != null ) {
					return destination;
				}
			} else if ( setup.Direction == NavigationDirection.Backwards ) {
				OrientedNavigation destination = null;

				// Let's try to find a destination at the same entry
				if ( setup.EntryToAvoid != srcParent ) {
					// Same entry, only the cells before the current one.
					destination = GetDestinationBefore( setup, srcParent, srcOrientation, srcIndexInParent );
					if ( destination != null ) {
						return destination;
					}
				}

				// Let's try to find a destination with the same orientation
				destination = GetDestination( setup, srcEntries, srcOrientation, 0, srcParentIndex - 1, 0 );
				if ( destination != null ) {
					return destination;
				}
				// Let's try to find a destination at the opposite orientation
				destination = GetDestination( setup, destEntries, destOrientation, 0, destEntries.Count - 1, 0 );
				if ( destination != null ) {
					return destination;
				}

				// Let's try to find a destination with the same orientation
				destination = GetDestination( setup, srcEntries, srcOrientation, srcParentIndex + 1, srcEntries.Count - 1, 0 );
				if ( destination != null ) {
					return destination;
				}
			}

			// We didn't found a cell, let's go back to anything
			GameEntry destParentEntry = ParentEntry( srcCell, destOrientation );
			// The fallback keeps srcCell. It switches orientation only when the cell also belongs
			// to an entry in the other direction; otherwise the source entry and orientation stay.
			GameEntry finalParent = destParentEntry ?? srcParent;
			EntryOrientation finalOrientation = destParentEntry != null ? destOrientation : srcOrientation;

			return new OrientedNavigation( finalParent, srcCell, finalOrientation );
		}

		private OrientedNavigation GetDestination ( NavigateCommandSetup setup, IList<GameEntry> entries, EntryOrientation orientation, int entryLowerIndex, int entryUpperIndex, int cellLowerIndex ) {
			// The range is inclusive, so lower 3 and upper 5 give 3, 4 and 5. An upper of lower-1
			// gives a count of 0 and an empty scan.
			IEnumerable<int> entryIndices = Enumerable.Range( entryLowerIndex, entryUpperIndex - entryLowerIndex + 1 );

			if ( setup.Direction == NavigationDirection.Backwards ) {
				// Backward scans walk the same range from the upper end, so the nearest preceding
				// entry is tried first.
				entryIndices = entryIndices.Reverse();
			}

			foreach ( int entryIdx in entryIndices ) {
				GameEntry entry = entries[ entryIdx ];
				// The avoided entry is excluded here as well as in the same-entry pass, so no pass
				// can return it.
				if ( !entry.Equals( setup.EntryToAvoid ) ) {
					IList<GameWhiteSquareCell> emptyCells = CandidateCells( setup, entry, cellLowerIndex );

					if ( emptyCells.Count > 0 ) {
						// JumpToLastCell takes the final candidate and otherwise the first: with
						// candidates at indices 1 and 4, it picks 4 or 1.
						int cellIdx = setup.JumpToLastCell ? emptyCells.Count - 1 : 0;
						return new OrientedNavigation( entry, emptyCells[ cellIdx ], orientation );
					}
				}
			}

			return null;
		}

		/// <summary>
		/// The cells of the entry from cellLowerIndex on that the setup's skip rules leave.
		/// </summary>
		private IList<GameWhiteSquareCell> CandidateCells ( NavigateCommandSetup setup, GameEntry entry, int cellLowerIndex ) {
			// SkipAllFilledCells is checked first, so it wins when both skip flags are set.
			if ( setup.SkipAllFilledCells ) {
				return entry.GetEmptyCells( cellLowerIndex );
			} else if ( setup.SkipCorrectlyFilledCells ) {
				return entry.GetEmptyOrIncorrectCells( cellLowerIndex );
			}
			// With no skip flag, every cell from cellLowerIndex on is a candidate.
			return entry.Cells.Skip( cellLowerIndex ).ToList();
		}

		private OrientedNavigation GetDestinationBefore ( NavigateCommandSetup setup, GameEntry entry, EntryOrientation orientation, int cellUpperIndex ) {
			// Candidates come from the whole entry and are then cut to those strictly before
			// cellUpperIndex; at index 0 the list is empty and null is returned.
			List<GameWhiteSquareCell> before = CandidateCells( setup, entry, 0 ).Where( c => IndexInParentEntry( c, orientation ) < cellUpperIndex ).ToList();
			if ( before.Count > 0 ) {
				int cellIdx = setup.JumpToLastCell ? before.Count - 1 : 0;
				return new OrientedNavigation( entry, before[ cellIdx ], orientation );
			}
			return null;
		}

	}


	/// <summary>
	/// Options a subclass returns from Setup. Any field left unset keeps its default, so both skip
	/// flags are false and no entry is avoided unless set.
	/// </summary>
	public class NavigateCommandSetup
	{
		public NavigationDirection Direction;
		public bool JumpToLastCell;
		public bool SkipAllFilledCells;
		public bool SkipCorrectlyFilledCells;
		/// <summary>
		/// Entry excluded from every pass of the search; null means none is excluded.
		/// </summary>
		public GameEntry EntryToAvoid;
	}


	/// <summary>
	/// Immutable result of a search: the chosen cell, the entry it was found in, and the
	/// orientation to select it with.
	/// </summary>
	public class OrientedNavigation 
	{
		public readonly GameEntry Entry;
		public readonly GameWhiteSquareCell Cell;
		public readonly EntryOrientation Orientation;

		public OrientedNavigation ( GameEntry entry, GameWhiteSquareCell cell, EntryOrientation orientation ) {
			Entry = entry;
			Cell = cell;
			Orientation = orientation;
		}
	}
}

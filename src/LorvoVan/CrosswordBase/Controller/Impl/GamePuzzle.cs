/*
 * Builds the playable form of a crossword by pairing each model grid cell and entry with the
 * player's saved data and the game options. The constructor scans the grid once, creating a game
 * cell per position and, for white squares, collecting them by entry key into a temporary
 * dictionary. It then builds across and down entries from those cell lists, links each cell back
 * to its entries, and attaches one clue per entry. Missing user entries are created and stored in
 * the user puzzle during this pass. Dispose releases the entries.
 */
using System;
using System.Collections.Generic;

using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Entities.Cells.API;
using LorvoVan.CrosswordBase.Model.Entities.Entries.API;
using LorvoVan.CrosswordBase.Model.UserData.API;
using LorvoVan.CrosswordBase.Model.UserData.Impl;

using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.Impl.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Entries;
using LorvoVan.CrosswordBase.Controller.API.Cells;
using LorvoVan.CrosswordBase.Controller.Impl.Clues;
using LorvoVan.CrosswordBase.Model.UserData.API.Cells;
using LorvoVan.CrosswordBase.Model.UserData.Impl.Cells;
using LorvoVan.CrosswordBase.Controller.API.Clue;
using UnityEngine;
using System.Linq;

namespace LorvoVan.CrosswordBase.Controller.Impl
{
    public class GamePuzzle : IGamePuzzle, IDisposable
    {
        /// <summary>
        /// Indexed [row, column]; after construction every position holds either a white-square or
        /// a shaded-square game cell.
        /// </summary>
        public IGameCell[,] Cells { get; private set; }

        public IList< IGameClue > AcrossClues { get; private set; }

        public IList< IGameClue > DownClues { get; private set; }

        public int WhiteSquareCellCount { get; private set; }

        public int ShadedSquareCellCount { get; private set; }

        public IList< GameWhiteSquareCell > AllWhiteSquareCells { get; private set; }

        public IList< GameEntry > AllEntries { get; private set; }

        public IList< GameEntry > AcrossEntries { get; private set; }

        public IList< GameEntry > DownEntries { get; private set; }

        public GamePuzzle(IAcrossPuzzle modelPuzzle, IUserPuzzle userPuzzle, IGameOptions gameOptions)
        {
            if ( modelPuzzle == null )
            {
                throw new ArgumentNullException("modelPuzzle");
            }
            if ( userPuzzle == null )
            {
                throw new ArgumentNullException("userPuzzle");
            }
            if ( gameOptions == null )
            {
                throw new ArgumentNullException("gameOptions");
            }
                
            AllWhiteSquareCells = new List<GameWhiteSquareCell>();

            // The user cells are read with the same indices as the model cells, so both grids must
            // have at least the model's dimensions.
            var modelCells = modelPuzzle.Grid.Cells;
            var userCells = userPuzzle.Cells;
            var rowCount = modelCells.GetLength( 0 );
            var colCount = modelCells.GetLength( 1 );
            Cells = new IGameCell[ rowCount, colCount ];

            // Rows are the outer loop, so cells reach each entry's list in reading order: an
            // across entry at row 2, columns 3 to 5 gets (2,3), (2,4), (2,5), and a down entry's
            // cells come top to bottom.
            for ( var iRow = 0; iRow < rowCount; ++iRow )
            {
                for ( var iCol = 0; iCol < colCount; ++iCol )
                {
                    var modelCell = modelCells[ iRow, iCol ] as IWhiteSquareCell;
                    if ( modelCell != null )
                    {
                        ++WhiteSquareCellCount;
                        var userCell = userCells[ iRow, iCol ] as IUserWhiteSquareCell;
                        var gameCell = new GameWhiteSquareCell( modelCell, userCell, gameOptions );
                        Cells[ iRow, iCol ] = gameCell;
                        AllWhiteSquareCells.Add( gameCell );

                        // A cell inside both an across and a down word is added to two lists, so
                        // both entries share the same game cell object.
                        if ( modelCell.ParentAcrossEntry != null )
                        {
                            AddGameCellForEntry( gameCell, modelCell.ParentAcrossEntry );
                        }

                        if ( modelCell.ParentDownEntry != null )
                        {
                            AddGameCellForEntry( gameCell, modelCell.ParentDownEntry );
                        }
                    }
                    else
                    {
                        // Any cell that is not a white square is counted here, so the two counts
                        // always add up to rowCount times colCount.
                        ++ShadedSquareCellCount;
                        var shadedSquareCell = modelCells[ iRow, iCol ] as IShadedSquareCell;
                        Cells[ iRow, iCol ] = new GameShadedSquareCell( shadedSquareCell );
                    }
                }
            }

            var modelAcrossEntries = modelPuzzle.AcrossEntries;
            var modelDownEntries = modelPuzzle.DownEntries;

            AcrossEntries = new List<GameEntry>(modelAcrossEntries.Count);
            DownEntries = new List<GameEntry>(modelDownEntries.Count);

            AllEntries = new List<GameEntry>(modelAcrossEntries.Count + modelDownEntries.Count);

            foreach ( var modelAcrossEntry in modelAcrossEntries )
            {
                var userAcrossEntry = GetUserEntry(modelAcrossEntry, userPuzzle.AcrossEntries);
                // The key lookup throws KeyNotFoundException if no grid cell named this entry as
                // its parent.
                var gameAcrossEntry = new GameAcrossEntry(modelAcrossEntry, userAcrossEntry, gameCellsForEntries[modelAcrossEntry.Key]);
                AcrossEntries.Add( gameAcrossEntry );
                AllEntries.Add( gameAcrossEntry );

                // Back-links replace the model parent entries with the game entries just built.
                foreach( var cell in gameAcrossEntry.Cells )
                {
                    cell.ParentAcrossEntry = gameAcrossEntry;
                }
            }

            foreach ( var modelDownEntry in modelDownEntries )
            {
                var userDownEntry = GetUserEntry(modelDownEntry, userPuzzle.DownEntries);
                var gameDownEntry = new GameDownEntry(modelDownEntry, userDownEntry, gameCellsForEntries[modelDownEntry.Key]);
                DownEntries.Add(gameDownEntry);
                AllEntries.Add( gameDownEntry );

                foreach (var cell in gameDownEntry.Cells)
                {
                    cell.ParentDownEntry = gameDownEntry;
                }
            }

            var acrossCount = modelAcrossEntries.Count;
            var downCount = modelDownEntries.Count;
            AcrossClues = new List<IGameClue>(acrossCount);
            DownClues = new List<IGameClue>(downCount);

            // Clues are paired with entries by position, which relies on the loops above adding
            // exactly one game entry per model entry, in the same order.
            for (var i = 0; i < acrossCount; ++i)
            {
                var gameEntry = AcrossEntries[i];
                var modelEntry = modelAcrossEntries[i];

                var gameClue = new GameClue(gameEntry, modelEntry.Clue, modelEntry.Answer);
                gameEntry.Clue = gameClue;
                AcrossClues.Add(gameClue);
            }

            for (var i = 0; i < downCount; ++i)
            {
                var gameEntry = DownEntries[i];
                var modelEntry = modelDownEntries[i];

                var gameClue = new GameClue(gameEntry, modelEntry.Clue, modelEntry.Answer);
                gameEntry.Clue = gameClue;
                DownClues.Add(gameClue);
            }

            // The cell lists now belong to the entries; after this AddGameCellForEntry would
            // throw, so it may only run during construction.
            gameCellsForEntries = null;
        }

        /// <summary>
        /// Returns the saved entry for this entry number, or creates one with the same number and
        /// orientation and stores it in the given dictionary. For example, if entry 5 has no saved
        /// data, a new UserEntry numbered 5 is added to the user puzzle and returned.
        /// </summary>
        private IUserEntry GetUserEntry(IEntry baseEntry, IDictionary<int, IUserEntry> srcDict)
        {
            IUserEntry userEntry = null;

            var entryNumber = baseEntry.Number;
            if (srcDict.ContainsKey(entryNumber))
            {
                userEntry = srcDict[entryNumber];
            }
            else
            {
                var newEntry = new UserEntry();
                newEntry.Number = entryNumber;
                newEntry.Orientation = baseEntry.Orientation;
                userEntry = srcDict[entryNumber] = newEntry;
            }
            return userEntry;
        }
            

        /// <summary>
        /// The field initializer runs before the constructor body, so the dictionary exists when
        /// the grid scan fills it.
        /// </summary>
        private Dictionary< int, IList< GameWhiteSquareCell > > gameCellsForEntries = 
            new Dictionary< int, IList< GameWhiteSquareCell > >();

        /// <summary>
        /// Creates the list for an entry key on first use, then appends; cells keep the order in
        /// which they are passed in.
        /// </summary>
        private void AddGameCellForEntry( GameWhiteSquareCell cell, IEntry entry )
        {
            if ( !gameCellsForEntries.ContainsKey( entry.Key ) )
            {
                gameCellsForEntries[ entry.Key ] = new List< GameWhiteSquareCell >();
            }

            var entryCells = gameCellsForEntries[ entry.Key ];
            entryCells.Add( cell );
        }

        // IDisposable
        public void Dispose()
        {
            // Only the across and down lists are cleared afterwards; AllEntries and the clues
            // still refer to the disposed entries.
            foreach ( GameAcrossEntry entry in AcrossEntries )
            {
                entry.Dispose();
            }

            AcrossEntries = null;

            foreach ( GameDownEntry entry in DownEntries )
            {
                entry.Dispose();
            }

            DownEntries = null;
        }
    }
}

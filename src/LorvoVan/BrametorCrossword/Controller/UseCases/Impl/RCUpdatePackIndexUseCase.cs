/*
 * Pack-index update use case that reorders and renumbers the puzzles in the early packs of three
 * authors. The base UpdatePackIndexUseCase owns the download and save flow and calls
 * ShufflePuzzlesIfNeeded with the new packs. This class only overrides that hook and leaves every
 * other pack untouched.
 */
using System.Collections.Generic;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Controller.Index.API;
using LorvoVan.CrosswordBase.Controller.UseCases.API;
using LorvoVan.CrosswordBase.Controller.UseCases.Impl;
using LorvoVan.CrosswordBase.Model.Downloaders.API;
using LorvoVan.CrosswordBase.Model.Packs.API;
using LorvoVan.BrametorCrossword.Model.Helpers.Impl;

namespace LorvoVan.BrametorCrossword.Controller.UseCases.Impl
{
    public class RCUpdatePackIndexUseCase : UpdatePackIndexUseCase
    {
        public RCUpdatePackIndexUseCase(IPackIndexManager packIndexManager, IPacksDownloader packsDownloader, SavePacksUseCase savePacksUseCase, IUpdateUserPacksUseCase updateUserPacksUseCase) : base(packIndexManager, packsDownloader, savePacksUseCase, updateUserPacksUseCase)
        {
        }

        protected override void ShufflePuzzlesIfNeeded(IList<IPack> newPacks)
        {
            foreach(var pack in newPacks)
            {
                // A pack qualifies if any one of the three RCPackAuthorHelper checks on its PackId
                // is true.
                var isOriginalAuthorPack = RCPackAuthorHelper.Instance.IsMylesMellorPack(pack.PackId) ||
                                            RCPackAuthorHelper.Instance.IsClarityMediaPack(pack.PackId) ||
                                            RCPackAuthorHelper.Instance.IsPeterSharpPack(pack.PackId);

                // Only pack numbers 40 and below qualify. Pack 40 is shuffled, while pack 41 keeps
                // its order.
                var needsToBeRandomised = pack.Number < 41;

                if (isOriginalAuthorPack && needsToBeRandomised)
                {
                    pack.CrosswordPuzzles.Shuffle();

                    // Numbers and titles are rewritten after the shuffle so they follow the new
                    // order. The first puzzle becomes number 1 with title "Puzzle 1", the second
                    // becomes 2, and so on. Any earlier title is replaced.
                    var number = 1;
                    foreach (var puzzle in pack.CrosswordPuzzles)
                    {
                        puzzle.Title = $"Puzzle {number}";
                        puzzle.Number = number;
                        number++;
                    }
                }
            }
        }
    }
}

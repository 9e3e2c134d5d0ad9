/*
 * Keeps the packs whose FillProgress lies within an inclusive range, in their original order.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Commands.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Model.Filters.Commands.Impl
{
    public class FilterFillProgressPacksCommand : IFilterPacksCommand
    {
        private readonly int min;
        private readonly int max;

        public FilterFillProgressPacksCommand(int min, int max)
        {
            this.min = min;
            this.max = max;
        }

        #region ICommand implementation

        /// <summary>
        /// Returns a new list and leaves srcPacks unchanged.
        /// </summary>
        public List<IPackMetadata> Do(IList<IPackMetadata> srcPacks)
        {
            var filteredPacks = new List<IPackMetadata>();

            foreach (var pack in srcPacks)
            {
                var fillProgress = pack.FillProgress;

                // Example: min 0 and max 100 keep a pack at 100; if min is greater than max the
                // result is always empty.
                if (fillProgress >= min && fillProgress <= max)
                {
                    filteredPacks.Add(pack);
                }
            }

            return filteredPacks;
        }

        #endregion
    }
}

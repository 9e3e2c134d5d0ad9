/*
 * Keeps packs whose FillProgress is below 100, in input order, in a new list.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Commands.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Model.Filters.Commands.Impl
{
    public class FilterUncompletedPacksCommand : IFilterPacksCommand
    {
        public FilterUncompletedPacksCommand()
        {
        }

        #region ICommand implementation

        public List<IPackMetadata> Do(IList<IPackMetadata> srcPacks)
        {
            var filteredPacks = new List<IPackMetadata>();

            foreach (var pack in srcPacks)
            {
                var fillProcent = pack.FillProgress;
                // A pack at exactly 100 is dropped; this checks FillProgress, not the Completed
                // flag that ListCompletedPacksCommand uses.
                if (fillProcent < 100)
                {
                    filteredPacks.Add(pack);
                }
            }

            return filteredPacks;
        }

        #endregion
    }
}

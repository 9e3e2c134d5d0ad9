/*
 * Base for commands that build a pack list from lists captured at construction, with a shared null
 * guard.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Commands.API;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.Model.Filters.Commands.Impl
{
    public abstract class ListPacksCommandBase : IListPacksCommand
    {
        #region ICommand implementation
        public abstract IList<IPackMetadata> Do();
        #endregion

        protected ListPacksCommandBase()
        {
        }

        protected static IList<IPackMetadata> Validate(IList<IPackMetadata> srcPacks)
        {
            // Null becomes a new empty list; a non-null list is kept as the same reference, so
            // later changes to it show up when Do runs.
            if (srcPacks == null)
            {
                srcPacks = new List<IPackMetadata>();
            }
            return srcPacks;
        }
    }
}

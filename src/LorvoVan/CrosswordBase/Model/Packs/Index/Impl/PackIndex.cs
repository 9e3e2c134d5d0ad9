/*
 * Keeps the list of known packs, created empty so callers can add entries without checking for
 * null.
 */
using System.Collections.Generic;
using LorvoVan.CrosswordBase.Model.Packs.Index.API;

namespace LorvoVan.CrosswordBase.Model.Packs.Index.Impl
{
	public class PackIndex : IPackIndex
	{
		public PackIndex()
		{
			Packs = new List<IPackInfo>();
		}

		public IList<IPackInfo> Packs { get; private set; }
	}
}

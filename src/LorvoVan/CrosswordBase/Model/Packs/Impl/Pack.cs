/*
 * A pack description that also holds its puzzles in a list that starts empty; the hash is PackId's
 * hash.
 */
using System;
using System.Collections.Generic;
using Brametor.Common.Utils;
using LorvoVan.CrosswordBase.Model.Entities.API;
using LorvoVan.CrosswordBase.Model.Packs.API;

namespace LorvoVan.CrosswordBase.Model.Packs.Impl
{
    public class Pack : PackDescription, IPack
	{
		public Pack(string packId) : base(packId)
		{
			CrosswordPuzzles = new List<ICrosswordPuzzle>();
		}

		public IList<ICrosswordPuzzle> CrosswordPuzzles { get; private set; }

        public override string ToString()
		{
			return base.ToString() + string.Format("[Pack: CrosswordPuzzles={0}]", CrosswordPuzzles.Print());
		}

		#region Equality members

		public bool Equals(Pack pack)
		{
			// Resolves to PackDescription's overload, so only id and title count; puzzles are
			// never compared.
			return base.Equals(pack) 
				&& Equals(PackId, pack.PackId);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Pack);
		}

		public override int GetHashCode()
		{
			return PackId.GetHashCode();
		}

		#endregion
	}
}

/*
 * Wraps a pack id fixed at construction; equality compares only the id, and the hash is the id's
 * hash.
 */
using LorvoVan.CrosswordBase.Model.Packs.API;

namespace LorvoVan.CrosswordBase.Model.Packs.Impl
{
    public class PackIdentification : IPackIdentification
    {
        public PackIdentification(string packId)
		{
			PackId = packId;
		}
        
        public string PackId { get; private set; }

        public override string ToString()
		{
			return string.Format("[PackIdentification: PackId={0}]", PackId);
		}

		#region Equality members

		public bool Equals(IPackIdentification pId)
		{
			if (ReferenceEquals(pId, null))
			{
				return false;
			}
			// The argument is the interface, so any other implementation with the same PackId
			// counts as equal from this side.
			return Equals(PackId, pId.PackId);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as IPackIdentification);
		}

		public override int GetHashCode()
		{
			return PackId.GetHashCode();
		}

		#endregion
	}
}

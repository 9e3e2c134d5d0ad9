/*
 * Holds a pack's purchasable product and its is-new flag; two extras are equal when both of them
 * match.
 */
using Brametor.Common.Purchasing.API;
using LorvoVan.CrosswordBase.Model.Helpers.API;
using LorvoVan.CrosswordBase.Model.Packs.API;

namespace LorvoVan.CrosswordBase.Model.Packs.Impl
{
	public class PackExtra : IPackExtra
	{
		public PackExtra()
		{
		}

		public IProduct Product { get; set; }
		public bool IsNew { get; set; }

		public override string ToString()
		{
			return string.Format("[PackExtra: Product={0}, IsNew={1}]", Product, IsNew);
		}

		#region Equality members
		
		public bool Equals(IPackExtra other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}
			// object.Equals is used, so two null products count as matching.
			return Equals(Product, other.Product) && Equals(IsNew, other.IsNew);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as IPackExtra);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion
	}
}

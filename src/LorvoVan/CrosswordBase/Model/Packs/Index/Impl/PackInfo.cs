using LorvoVan.CrosswordBase.Model.Packs.Index.API;

namespace LorvoVan.CrosswordBase.Model.Packs.Index.Impl
{
	/// <summary>
	/// Equal to any other info with the same pack and product ids, so a pack is listed once.
	/// </summary>
	public class PackInfo : IPackInfo
	{
		public string PackId { get; set; }

		public string ProductId { get; set; }

		public override bool Equals(object obj)
		{
			var other = obj as IPackInfo;
			return other != null && other.PackId == PackId && other.ProductId == ProductId;
		}

		public override int GetHashCode()
		{
			return (PackId ?? string.Empty).GetHashCode() ^ (ProductId ?? string.Empty).GetHashCode();
		}
	}
}

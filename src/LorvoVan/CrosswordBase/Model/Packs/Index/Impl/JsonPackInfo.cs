/*
 * Serializable pair of pack id and product id, converted to and from the API pack info.
 */
using LorvoVan.CrosswordBase.Model.Packs.Index.API;

namespace LorvoVan.CrosswordBase.Model.Packs.Index.Impl
{
	[System.Serializable]
	public class JsonPackInfo
	{
		public JsonPackInfo()
		{ }

		public IPackInfo ToAPI()
		{
			var packInfo = new PackInfo();
			// Empty strings become null, so a blank id reads the same as an absent one; FromAPI
			// copies the values back unchanged.
			packInfo.PackId = string.IsNullOrEmpty(id) ? null : id;
			packInfo.ProductId = string.IsNullOrEmpty(product_id) ? null : product_id;
			return packInfo;
		}

		public static JsonPackInfo FromAPI(IPackInfo packInfo)
		{
			var jsonPackInfo = new JsonPackInfo();
			jsonPackInfo.id = packInfo.PackId;
			jsonPackInfo.product_id = packInfo.ProductId;
			return jsonPackInfo;
		}

		public string id;
		public string product_id;
	}
}

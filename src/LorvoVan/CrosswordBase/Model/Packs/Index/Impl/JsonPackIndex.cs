/*
 * Serializable form of the pack index: ToAPI copies each entry of the packs array into a new
 * PackIndex, and FromAPI builds the array back from an index with one JsonPackInfo per pack, in
 * order.
 */
using LorvoVan.CrosswordBase.Model.Packs.Index.API;

namespace LorvoVan.CrosswordBase.Model.Packs.Index.Impl
{
	[System.Serializable]
	public class JsonPackIndex
	{
		public JsonPackIndex()
		{ }

		public IPackIndex ToAPI()
		{
			var packIndex = new PackIndex();
			// A null packs array yields an empty index rather than an error.
			if (packs != null)
			{
				foreach (var packInfo in packs)
				{
					packIndex.Packs.Add(packInfo.ToAPI());
				}
			}
			return packIndex;
		}

		public static JsonPackIndex FromAPI(IPackIndex packIndex)
		{
			var jsonPackIndex = new JsonPackIndex();
			jsonPackIndex.packs = new JsonPackInfo[packIndex.Packs.Count];
			for (int i = 0; i < jsonPackIndex.packs.Length; i++)
			{
				jsonPackIndex.packs[i] = JsonPackInfo.FromAPI(packIndex.Packs[i]);
			}
			return jsonPackIndex;
		}
		
		public JsonPackInfo[] packs;
	}
}

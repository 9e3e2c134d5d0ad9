/*
 * Carries the clue text and letter pattern for a word look-up; LookUpSource escapes both and also
 * uses the pattern's length when it builds a query URL.
 */
using LorvoVan.CrosswordBase.Model.LookUp.API;
using LorvoVan.CrosswordBase.Model.Packs.API;

namespace LorvoVan.CrosswordBase.Model.LookUp.Impl
{
	public class LookUpParams : ILookUpParams
	{
		public LookUpParams(){}

		public string Clue { get; set; }
		public string Pattern { get; set; }

		public override string ToString()
		{
			return string.Format("[LookUpParams: Clue={0}, Pattern={1}]", Clue, Pattern);
		}
	}
}

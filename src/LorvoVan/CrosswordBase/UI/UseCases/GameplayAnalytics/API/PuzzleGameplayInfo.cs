using LorvoVan.CrosswordBase.Controller.API;
using LorvoVan.CrosswordBase.Controller.API.Score;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;

namespace LorvoVan.CrosswordBase.UI.UseCases.GameplayAnalytics.API
{
	/// <summary>
	/// Container of info related to a puzzle gameplay designed
	/// to post post analytic events.
	/// </summary>
	public class PuzzleGameplayInfo
	{
		public IPackMetadata CurrentPack;
		public IPackGameIntent CurrentGame;
		public int TotalTimeMs;
		public ICrosswordGameScore Score;
		public string Title;
		public string Author;
	}
}

/*
 * Tests single screen parts inside a running game: the HUD queue that shows one HUD at a time, the
 * clue label with and without the answer length, and paging of a pack list built on the main menu.
 */
using System.Collections.Generic;
using System.Linq;
using Brametor.Common.UI.HUDs.Impl;
using Brametor.Common.UI.Impl.Components;
using LorvoVan.CrosswordBase.Model.Metadata.Impl;
using LorvoVan.CrosswordBase.Model.Packs.Metadata.API;
using LorvoVan.CrosswordBase.UI.Entities.Widgets;
using LorvoVan.CrosswordBase.UI.HUDs;
using LorvoVan.CrosswordBase.UI.Scenes;
using Xunit;

namespace Crossword.Tests
{
	public class ScreenTests : GameTest
	{
		[Fact]
		public void HudManagerShowsOneHudAtATimeAndTheNextAfterADismissal()
		{
			Play("tap OnBtAboutClicked");
			var about = Find<AboutHUD>();
			var menu = Find<MainMenuBase>();
			var prefab = menu.UICommonHUDsContainerPrefab.GetComponent<UICommonHUDsContainer>().SingleButtonHUDMessagePrefab;
			// This HUD is requested while About is still open, so it has to wait in the queue.
			SingleButtonHUD next = Context.HUDHelper_New.ShowSingleButtonHUD(menu.UIRoot.gameObject, prefab, "Title", "Message", "Ok");
			Play("wait 1");
			bool nextShownWithAbout = next.WasShown;

			Play("tap HandleBtCloseClicked");

			// The comparison with null uses Unity's destroyed-object equality, so it holds once
			// About is dismissed and destroyed.
			Assert.True(about.WasShown && about.WasDismissed && about == null);
			Assert.False(nextShownWithAbout);
			Assert.True(next.WasShown);
		}

		[Fact]
		public void ClueViewShowsItsClueWithAndWithoutTheAnswerLength()
		{
			Play("pack 1", "puzzle 1", "wait 6", "tap Dismiss");
			string withoutLength = Find<GameplayBase>().UIBigAcrossClue.LbClue.text;

			Play("tap OnBtSettingsClicked", "toggle TgShowAnswerLength on", "tap HandleBtCloseClicked");

			Assert.Equal("Feline pet", withoutLength);
			// With the setting on, the answer length 3 is appended to the clue in the label's
			// markup.
			Assert.Equal("Feline pet [7f][i](3)", Find<GameplayBase>().UIBigAcrossClue.LbClue.text);
		}

		[Fact]
		public void PagedPackListPagesItsPacks()
		{
			Play();
			var menu = Find<MainMenuBase>();
			var packs = Enumerable.Range(1, 10).Select(n => (IPackMetadata)new PackMetadata { PackId = "p" + n, Number = n, Title = "Pack " + n, PuzzleMetadatas = new List<LorvoVan.CrosswordBase.Model.Metadata.API.ICrosswordPuzzleMetadata>() }).ToList();
			var pagedSet = NGUITools.AddChild(menu.UserPacksPlaceholder.gameObject, menu.UIPagedPackSetPrefab).GetComponent<UIPagedPackSetWidget>();

			pagedSet.Init(menu.UserPacksPlaceholder, packs);
			Play("wait 1");

			// Ten packs are split into pages of nine and one.
			Assert.Equal(new[] { 9, 1 }, pagedSet.Pages.Select(p => p.Thumbnails.Count));
			Assert.Equal("Pack 10", pagedSet.Pages[1].Thumbnails[0].LbTitle.text);
		}
	}
}

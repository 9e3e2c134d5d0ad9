using System.Linq;
using UnityEngine;
using Xunit;

namespace Crossword.Tests
{
	public class PlayerTests : GameTest
	{
		[Fact]
		public void StartsToTheMainMenuWithTheBundledPacks()
		{
			Play("screen");

			Assert.Contains("LbTitle: Warm Up", Screen);
			Assert.Contains("LbTitle: Night In", Screen);
		}

		[Fact]
		public void ASecondRunStartsFromTheKeptData()
		{
			Play("pack 1", "quit");
			Player.Reset();

			Play();

			Assert.Contains("LbTitle: Warm Up", Screen);
			Assert.DoesNotContain("[S3] GET files.puzzlegames.example/crossword/live/packs/pack-001", Output.ToString());
			Assert.Equal(1, Context.GameManager.GetUserPacksUseCase.UserPacks.Count(p => p.Opened));
		}
	}
}

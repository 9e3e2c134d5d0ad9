/*
 * Checks that quitting and resetting the player starts a second run on the saved data, where the
 * pack opened in the first run is still the only one marked opened.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Crossword.Tests
{
	public class PlayerTests : GameTest
	{
		[Fact]
		public void ASecondRunStartsFromTheKeptData()
		{
			Play("pack 1", "quit");
			Player.Reset();

			Play();

			Assert.Contains("LbTitle: Warm Up", Screen);
			Assert.Equal(1, Context.GameManager.GetUserPacksUseCase.UserPacks.Count(p => p.Opened));
		}
	}
}

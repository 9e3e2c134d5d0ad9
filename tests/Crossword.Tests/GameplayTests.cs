using Xunit;

namespace Crossword.Tests
{
	public class GameplayTests : GameTest
	{
		[Fact]
		public void PuzzleIsPlayedOnTheBoardToCompletionAndScored()
		{
			Play("pack 1", "puzzle 1", "wait 6", "cell 2 0", "type BEE", "cell 0 0", "type CAT");
			Assert.Contains("board:\n  C A T \n  . # . \n  B E E \n", Screen);

			Play("type AO", "wait 3");

			var puzzle = Context.GameManager.CurrentGame.PuzzleMetadata;
			Assert.True(puzzle.Completed);
			Assert.True(puzzle.Score > 0);
			Assert.Equal(puzzle.Score, Context.GameManager.LocalUserManager.CurrentUser.TotalScore);
			Assert.Equal(1, Context.CrosswordGameStatistics.CompletedGames);
		}
	}
}

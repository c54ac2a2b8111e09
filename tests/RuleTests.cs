/*
 * Checks the game's turn, trap, player-count and ordinal rules. Each test starts a fresh Game,
 * which is disposed at the end, feeds it board and move text, then reads the printed state or the
 * pieces' fields.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void ThrowPastTheLastCellPassesTheTurn()
    {
        using (var game = new Game())
        {
            string look = Game.LastLook(game.Start(Game.Board() + Game.Moves(0, 1, 2, 3, 2, 6, 2, 6, 2, 6) + "look\n"));
            Assert.Contains("piece Player 1: cell 26", look);
            Assert.Contains("turn: Player 2", look);
        }
    }

    [Fact]
    public void TrapHoldsForTrapPenaltyTurnsAndTheCountStaysInRange()
    {
        using (var game = new Game())
        {
            game.Start(Game.Board() + Game.Moves(0, 1, 2));
            // The penalty is set after Start and before the moves that follow, so the trap count
            // below comes out as 2.
            GameController.instance.trapPenalty = 2;
            game.Do(Game.Moves(0, 6));
            CharecterMovement piece = Game.Piece<CharecterMovement>(0);
            Assert.Equal(2, piece.trapCount);
            // The setter clamps the count: 5 is cut to trapPenalty (2), and -1 is raised to 0.
            piece.trapCount = 5;
            Assert.Equal(2, piece.trapCount);
            piece.trapCount = -1;
            Assert.Equal(0, piece.trapCount);
        }
    }

    [Fact]
    public void TurnPassedOverAFinishedPieceTakesOneTrapCountFromTheNext()
    {
        using (var game = new Game())
        {
            game.Start(Game.Board());
            GameController.instance.trapPenalty = 2;
            // With piece 1 finished, the turn comes back to piece 0, so its count drops from 2 to
            // 1.
            Game.Piece<CharecterMovement>(1).isCompleted = true;
            Game.Piece<CharecterMovement>(0).trapCount = 2;
            game.Do(Game.Moves(0, 1));
            Assert.Equal(1, Game.Piece<CharecterMovement>(0).trapCount);
        }
    }

    [Fact]
    public void PlayerCountFollowsThePlayMode()
    {
        using (var game = new Game())
        {
            game.Start(Game.Board());
            int[] counts = { 2, 2, 3, 4 };
            for (int mode = 0; mode < 4; mode++)
            {
                GameManager.playMode = (PlayMode)mode;
                // Modes 0 and 1 both give two players, and modes 2 and 3 give three and four.
                Assert.Equal(counts[mode], GameController.instance.numOfPlayer());
            }
        }
    }

    [Fact]
    public void OrdinalsTakeTheirSuffixes()
    {
        // Teens, including 111, take "th" whatever their last digit, and 0 gets no suffix.
        Assert.Equal("1st 2nd 3rd 4th 11th 12th 13th 21st 102nd 111th 0", string.Join(" ", System.Array.ConvertAll(new[] { 1, 2, 3, 4, 11, 12, 13, 21, 102, 111, 0 }, UIController.ToOrdinal)));
    }
}

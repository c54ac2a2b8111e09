/*
 * Checks board play on the Garden level through the Game driver. Covered are the built cell grid
 * and its cell types, throwing the die by tap or swipe, movement and cell effects, computer turns,
 * the ranking at game end, pause, save and resume, and the follow camera. Turns are driven by
 * Debug presses via Game.Moves. Results are read from the last look, from GameController and
 * GameManager statics, and from transforms under PositionHolder and the player holder.
 */
using UnityEngine;
using Xunit;

// Garden: ladders 4-14 and 9-21, snakes 17-6 and 27-15, traps 7 and 19, chests 11 and 23, one
// more throw on 5 and 25, 30 cells.
public class BoardTests
{
    /// <summary>
    /// Children of PositionHolder are in board order, so index n is cell n.
    /// </summary>
    static Transform Cell(int index) { return GameObject.Find("PositionHolder").transform.GetChild(index); }

    [Fact]
    public void SetUpBuildsTheLevelAndPlacesOnePieceAPlayerBesideCellZero()
    {
        using (var game = new Game())
        {
            // Choosing Dice_1 in the menu before loading a one-player board is why the look later
            // expects Dice_1(Clone).
            string output = game.Start("press Dice\nwait 1.5\nclick Dice_1\nwait 1\n" + Game.Board("1 Player") + "look\n");
            string look = Game.LastLook(output);
            Assert.Contains("analytics: GameStart playmode=One", output);
            Transform holder = GameObject.Find("PositionHolder").transform;
            Assert.Equal(30, holder.childCount);
            Assert.Equal("29", holder.GetChild(29).name);
            // Rows of six run back and forth. Cells 0 to 5 run along +x, 6 sits beyond 5 in z, and
            // 11 lines up with 0. Row 24 to 29 runs along +x again, so 29 lines up with 5.
            Assert.True(Cell(5).position.x > Cell(0).position.x && Cell(5).position.z == Cell(0).position.z);
            Assert.True(Cell(6).position.x == Cell(5).position.x && Cell(6).position.z > Cell(5).position.z);
            Assert.True(Cell(11).position.x == Cell(0).position.x && Cell(29).position.x == Cell(5).position.x);
            Assert.Equal(JumpType.Promotion, Cell(4).GetComponent<Jump>().jumpType);
            Assert.Equal(Cell(14), Cell(4).GetComponent<Jump>().endTransform);
            Assert.NotNull(Cell(4).Find("Ladder(Clone)"));
            Assert.Equal(JumpType.Demotion, Cell(17).GetComponent<Jump>().jumpType);
            Assert.Equal(JumpType.Trap, Cell(7).GetComponent<Jump>().jumpType);
            Assert.Equal(JumpType.Lottery, Cell(11).GetComponent<Jump>().jumpType);
            Assert.Equal(JumpType.OneMoreThrow, Cell(25).GetComponent<Jump>().jumpType);
            // Row-end cells carry a turn: cell 5 turns the piece Up and cell 6 turns it Left,
            // matching the grid positions above.
            Assert.Equal(PlayerDirection.Up, Cell(5).GetComponent<Jump>().playerDirection);
            Assert.Equal(PlayerDirection.Left, Cell(6).GetComponent<Jump>().playerDirection);

            // The computer's name is "Comp " with a trailing space, which gives "Comp  : 0" two
            // spaces in the score text.
            Assert.Contains("piece Player 1: start\npiece Comp : start", look.Replace("\r", ""));
            Assert.Contains("text: Player 1 : 0\nimage: Turn\ntext: Comp  : 0", look.Replace("\r", ""));
            Assert.DoesNotContain("Player 3", look);
            Assert.Contains("text: Gems\ntext: 15", look.Replace("\r", ""));
            Assert.Contains("die: Dice_1(Clone)", look);
            Assert.Contains("turn: Player 1", look);
            Transform piece = Game.Piece<Transform>(1);
            // The piece stands about one unit from cell 0 and faces straight at cell 1.
            Assert.InRange(Vector3.Distance(piece.position, Cell(0).position), 0.9f, 1.2f);
            Assert.True(Vector3.Dot(piece.forward, (Cell(1).position - piece.position).normalized) > 0.99f);
        }
    }

    [Fact]
    public void TapOrUpwardSwipeThrowsTheDieAndItsFaceIsReadOnce()
    {
        using (var game = new Game())
        {
            // A click on the die is the tap. After 0.3 seconds the die is already in the air above
            // 2.5.
            game.Start(Game.Board() + "click Dice_0\nwait 0.3\n");
            Transform die = GameController.instance.dice.transform;
            Assert.True(die.position.y > 2.5f);
            string thrown = Game.LastLook(game.Do("wait 5\nlook\n"));
            Assert.True(die.GetComponent<Rigidbody>().IsSleeping());
            Assert.Contains("turn: Player 2", thrown);

            // A leftward swipe must not throw; an upward one must. Two pieces from Split mean
            // exactly one "sound: Dice Roll" line.
            string swiped = game.Do("swipe left\nwait 5\nlook\nswipe up\nwait 5\nlook\n");
            Assert.Contains("turn: Player 2", swiped.Substring(0, swiped.IndexOf("die:")));
            Assert.Contains("turn: Player 1", Game.LastLook(swiped));
            Assert.Equal(2, swiped.Split("sound: Dice Roll").Length);
        }
    }

    [Fact]
    public void LockedPieceEntersOnlyOnStartHitAndWalksOntoCellOne()
    {
        using (var game = new Game())
        {
            // A throw of 2 leaves a piece at start and the turn passes. Only Player 2's 1 brings
            // it onto cell 1.
            string stays = Game.LastLook(game.Start(Game.Board() + Game.Moves(0, 2) + "look\n"));
            Assert.Contains("piece Player 1: start", stays);
            Assert.Contains("turn: Player 2", stays);

            string enters = Game.LastLook(game.Do(Game.Moves(0, 1) + "look\n"));
            Assert.Contains("piece Player 2: cell 1", enters);
            Assert.Contains("turn: Player 1", enters);
        }
    }

    [Fact]
    public void PieceWalksRoundTheRowEndStopsOnItsTargetAndSharesCells()
    {
        using (var game = new Game())
        {
            // Both players throw 1, so two pieces share cell 1. They stand more than 0.3 apart,
            // yet each is within 0.5 of the cell.
            string shared = game.Start(Game.Board() + Game.Moves(0, 1, 1));
            Vector3 first = Game.Piece<Transform>(0).position, second = Game.Piece<Transform>(1).position;
            Assert.True(Vector3.Distance(first, second) > 0.3f);
            Assert.True(Vector3.Distance(first, Cell(1).position) < 0.5f && Vector3.Distance(second, Cell(1).position) < 0.5f);

            // Player 1 goes from 1 by 5 to 6, rounding the row end at 5. It ends facing 270
            // degrees, and cell 1 keeps only Player 2.
            string walked = Game.LastLook(game.Do(Game.Moves(0, 5) + "look\n"));
            Assert.Contains("text: Player 1: 6", walked);
            Assert.Contains("piece Player 1: cell 6", walked);
            Assert.Contains("turn: Player 2", walked);
            Assert.True(Vector3.Distance(Game.Piece<Transform>(0).position, Cell(6).position) < 0.05f);
            Assert.Equal(270f, Game.Piece<Transform>(0).eulerAngles.y, 1);
            Assert.Single(Cell(1).GetComponent<Jump>().occupents);
        }
    }

    [Fact]
    public void LadderLiftsThePieceToItsTop()
    {
        using (var game = new Game())
        {
            // Player 1 goes to 1 and Player 2 stays at start. Player 1 then throws 3, lands on the
            // ladder at 4 and rises to 14.
            string output = game.Start(Game.Board() + Game.Moves(0, 1, 2, 3) + "wait 2\nlook\n");
            Assert.Contains("sound: Ladder", output);
            Assert.Contains("piece Player 1: cell 14", Game.LastLook(output));
            Assert.Contains("turn: Player 2", Game.LastLook(output));
        }
    }

    [Fact]
    public void SnakeBitesWhenTheOfferRunsOut()
    {
        using (var game = new Game())
        {
            // In a two-player game the offer has only the advert button and no gem button. The
            // cure price is 6 gems.
            string offer = Game.LastLook(game.Start(Game.Board() + Game.Moves(0, 1, 2, 3, 2) + "press Debug 3\nwait 2.5\nlook\n"));
            Assert.Contains("text: Snake bite! Cure for 6 gems", offer);
            Assert.Contains("button: View advert Button", offer);
            Assert.DoesNotContain("Gem Button", offer);

            // After 5 seconds with no choice the bite happens, moving Player 1 from 17 down to 6.
            string bitten = game.Do("wait 5\nlook\n");
            Assert.Contains("sound: Snake Bite", bitten);
            Assert.Contains("piece Player 1: cell 6", Game.LastLook(bitten));
            Assert.Contains("turn: Player 2", Game.LastLook(bitten));
            Assert.DoesNotContain("Snake bite!", Game.LastLook(bitten));
        }
    }

    [Fact]
    public void GemsCureTheSnakeBiteAgainstTheComputer()
    {
        using (var game = new Game())
        {
            // An extra 8 seconds per move lets the computer finish its turn. Player 1 goes 1, then
            // 4 up to 14, then Debug 3 lands it on 17.
            string offer = Game.LastLook(game.Start(Game.Board("1 Player") + Game.Moves(8, 1, 3) + "press Debug 3\nwait 2.5\nlook\n"));
            Assert.Contains("button: Gem Button", offer);

            string cured = game.Do("press Gem Button\nwait 4\nlook\n");
            // Paying takes 6 gems from the first-launch 15, leaving 9. The piece stays on 17.
            Assert.Equal(9, GameManager.GemCount);
            Assert.Contains("analytics: GemSpend powerUps=AntiVenom", cured);
            Assert.DoesNotContain("sound: Snake Bite", cured);
            Assert.Contains("piece Player 1: cell 17", Game.LastLook(cured));
        }
    }

    [Fact]
    public void TrapHoldsThePieceAndItsOfferCanBeSkipped()
    {
        using (var game = new Game())
        {
            // Player 1 goes 1 and then 6, landing on the trap at 7. Player 2's Debug 2 then hands
            // the turn back to the trapped piece, which brings up the offer.
            string held = Game.LastLook(game.Start(Game.Board() + Game.Moves(0, 1, 2, 6) + "look\n"));
            Assert.Contains("image: Lock Icon", held);
            Assert.Contains("piece Player 1: cell 7 trapped", held);

            string offer = Game.LastLook(game.Do("press Debug 2\nwait 2.5\nlook\n"));
            Assert.Contains("text: Trapped! Unlock for 1 gem", offer);
            Assert.Contains("turn: Player 1", offer);

            // After the skip and two more Debug presses, Player 1 stands on 8 and the lock icon is
            // gone.
            string skipped = Game.LastLook(game.Do("press Skip Button\nwait 1.5\nlook\n" + Game.Moves(0, 2, 1) + "look\n"));
            Assert.Contains("piece Player 1: cell 8", skipped);
            Assert.DoesNotContain("Lock Icon", skipped);
        }
    }

    [Fact]
    public void TrapOfferTakesAGemAndGivesTheTurnBackOrSaysNotEnough()
    {
        using (var game = new Game())
        {
            // Player 1 goes 1, the computer moves during the 8 extra seconds, then Debug 6 takes
            // Player 1 to the trap at 7. Until waits for the offer object to exist.
            string commands = Game.Board("1 Player") + Game.Moves(8, 1) + "press Debug 6\n";
            game.Start(commands);
            game.Until(() => GameObject.Find("Trap Unlock"));
            string paid = Game.LastLook(game.Do("press Gem Button\nwait 0.5\nlook\n"));
            // One gem is taken from 15 and the turn stays with Player 1.
            Assert.Equal(14, GameManager.GemCount);
            Assert.Contains("turn: Player 1", paid);
            Assert.DoesNotContain("Trapped!", paid);

            // Written to the prefs file before the next Start, so the new launch reads 0 gems. The
            // payment then fails, the offer stays, and after 3 seconds the computer moves.
            PlayerPrefs.SetInt("Gem", 0);
            game.Start(commands);
            game.Until(() => GameObject.Find("Trap Unlock"));
            string poor = Game.LastLook(game.Do("press Gem Button\nwait 0.5\nlook\n"));
            Assert.Contains("text: Not enough gem", poor);
            Assert.Contains("text: Trapped! Unlock for 1 gem", poor);
            Assert.Contains("turn: Comp", Game.LastLook(game.Do("wait 3\nlook\n")));
        }
    }

    [Fact]
    public void ChestShowsTheLotteryAndGivesItsPrize()
    {
        using (var game = new Game())
        {
            string output = game.Start(Game.Board() + Game.Moves(0, 1, 2, 4, 6) + "look\n");
            // The prize is the rest of the first line after "Lottery ". Player 1 goes 1, then 4
            // onto the extra throw at 5, then 6 onto the chest at 11.
            string prize = output.Substring(output.IndexOf("Lottery ") + 8).Split('\n')[0].Trim();
            Assert.Contains("image: " + prize, Game.LastLook(output));
            Assert.NotEqual("Gem", prize);

            string after = Game.LastLook(game.Do("wait 5\nlook\n"));
            // Only a OneMoreThrow prize keeps Player 1 on turn, and only a Trap prize leaves cell
            // 11 trapped.
            Assert.Contains(prize == "OneMoreThrow" ? "turn: Player 1" : "turn: Player 2", after);
            Assert.Equal(prize == "Trap", after.Contains("cell 11 trapped"));
        }
    }

    [Fact]
    public void OneMoreThrowCellGivesTheSamePlayerAnotherThrow()
    {
        using (var game = new Game())
        {
            // Player 1 goes 1 and then 4 onto cell 5. The turn stays with Player 1.
            string look = Game.LastLook(game.Start(Game.Board() + Game.Moves(0, 1, 2, 4) + "look\n"));
            Assert.Contains("piece Player 1: cell 5", look);
            Assert.Contains("turn: Player 1", look);
        }
    }

    [Fact]
    public void ComputerThrowsForItselfAndATrappedComputerSpendsItsTurn()
    {
        using (var game = new Game())
        {
            // The 4 extra seconds give the computer time to throw for itself, which shows up as
            // the Dice Roll sound.
            string auto = game.Start(Game.Board("1 Player") + Game.Moves(4, 2));
            Assert.Contains("sound: Dice Roll", auto);
            Assert.Contains("turn: Player 1", Game.LastLook(game.Do("look\n")));

            // Both pieces are set trapped with a penalty of 2. After Player 1's press, neither
            // side throws the die and the turn returns to Player 1. Player 1's trapCount has
            // dropped from 2 to 1.
            GameController.instance.trapPenalty = 2;
            Game.Piece<CharecterMovement>(1).trapCount = 1;
            Game.Piece<CharecterMovement>(0).trapCount = 2;
            string trapped = game.Do(Game.Moves(0, 2) + "look\n");
            Assert.DoesNotContain("sound: Dice Roll", trapped);
            Assert.Contains("turn: Player 1", Game.LastLook(trapped));
            Assert.Equal(1, Game.Piece<CharecterMovement>(0).trapCount);
        }
    }

    [Fact]
    public void GameEndsWhenAllButOneFinishAndRanksThemByFinishingOrder()
    {
        using (var game = new Game())
        {
            // Players 1 and 2 go 1, 14, 16, 22, 28; player 1 then overshoots, so player 2 finishes first.
            string moves = Game.Moves(0, 1, 1, 2, 3, 3, 2, 2, 2, 2, 6, 6, 2, 6, 6, 2, 6, 1, 2, 1);
            // With three players the game ends once two have finished. The look then follows
            // Player 1 and the celebration object is active.
            string output = game.Start(Game.Board("3 Players") + moves + "look\n");
            string ended = Game.LastLook(output);
            Assert.Contains("image: Complete Icon", ended);
            Assert.Contains("game over", ended);
            Assert.Contains("view: follow Player 1", ended);
            Assert.Contains("analytics: GameEnd playmode=Three", output);
            Assert.True(GameObject.Find("Final Celebration").activeSelf);

            string panel = Game.LastLook(game.Do("wait 5\nlook\n")).Replace("\r", "");
            // Ranks follow finishing order: Player 2 first, Player 1 second and the unfinished
            // Player 3 last.
            Assert.Contains("text: 1st\ntext: Player 2\ntext: 2nd\ntext: Player 1\ntext: 3rd\ntext: Player 3", panel);

            // Play Again puts every piece back at start with Player 1 to move.
            string again = Game.LastLook(game.Do("press Play Again\nwait 0.5\nlook\n"));
            Assert.Contains("piece Player 1: start", again);
            Assert.Contains("turn: Player 1", again);
        }
    }

    [Fact]
    public void PauseByButtonOrEscapeOffersSaveOnlyWhileAllRest()
    {
        using (var game = new Game())
        {
            // Escape 0.6 seconds after Player 2's throw pauses it while it still stands on cell 0.
            // The pause panel offers no Save while a piece is moving.
            string paused = Game.LastLook(game.Start(Game.Board() + Game.Moves(0, 1) + "press Debug 1\nwait 0.6\nkey Escape\nwait 2\nlook\n"));
            Assert.Contains("text: Paused", paused);
            Assert.Contains("piece Player 2: cell 0", paused);
            Assert.DoesNotContain("button: Save", paused);

            // Continue lets the walk finish onto cell 1.
            string walked = Game.LastLook(game.Do("press Continue\nwait 3\nlook\n"));
            Assert.DoesNotContain("Paused", walked);
            Assert.Contains("piece Player 2: cell 1", walked);

            // Pausing with every piece at rest shows Save, and Escape then closes the pause panel.
            string again = Game.LastLook(game.Do("press Pause\nlook\n"));
            Assert.Contains("button: Save", again);
            Assert.DoesNotContain("Paused", Game.LastLook(game.Do("key Escape\nlook\n")));
        }
    }

    [Fact]
    public void SavedGameResumesAfterANewStart()
    {
        using (var game = new Game())
        {
            // Player 1 goes 1, Player 2 goes 1, Player 3 stays, and Player 1 goes on by 5 to 6.
            // Records are separated by ";" and fields by ",", starting with index, name and cell.
            string saved = game.Start(Game.Board("3 Players") + Game.Moves(0, 1, 1, 2, 5) + "press Pause\npress Save\nwait 0.5\nlook\n");
            Assert.Contains("button: Resume", Game.LastLook(saved));
            Assert.Equal("0,Player 1,6,False,True,4,False;1,Player 2,1,True,True,4,False;2,Player 3,0,False,False,4,False", PlayerPrefs.GetString("sessionString"));

            // A new Start loads no board. Resume alone rebuilds the game, restoring the mode, the
            // cells and Player 2's turn.
            string resumed = Game.LastLook(game.Start("press Resume\nwait 3\nlook\n"));
            Assert.Equal(PlayMode.Three, GameManager.playMode);
            Assert.Contains("piece Player 1: cell 6", resumed);
            Assert.Contains("piece Player 2: cell 1", resumed);
            Assert.Contains("piece Player 3: start", resumed);
            Assert.Contains("turn: Player 2", resumed);

            // Leaving through Home logs GameExit, and the menu no longer offers Resume.
            string home = game.Do("press Pause\npress Home\nwait 0.5\nlook\n");
            Assert.Contains("analytics: GameExit playmode=Three", home);
            Assert.DoesNotContain("Resume", Game.LastLook(home));
        }
    }

    [Fact]
    public void SavedJungleGameResumesOnItsLevelAfterANewStart()
    {
        using (var game = new Game())
        {
            // The Jungle level is index 1 with 64 cells. Its saved cells 44 and 21 come back, and
            // a further 2 takes Player 1 from 44 to 46.
            game.Start(Game.Board("2 Players", "Jungle") + Game.Moves(3, 1, 1, 2, 2, 4, 1, 5, 2) + "press Pause\npress Save\nwait 0.5\n");
            string resumed = Game.LastLook(game.Start("press Resume\nwait 3\nlook\n"));
            Assert.Equal(1, GameManager.selectedLevel);
            Assert.Contains("piece Player 1: cell 44", resumed);
            Assert.Contains("piece Player 2: cell 21", resumed);
            Assert.Contains("turn: Player 1", resumed);
            Assert.Contains("piece Player 1: cell 46", Game.LastLook(game.Do(Game.Moves(0, 2) + "look\n")));
        }
    }

    [Fact]
    public void CameraButtonSwitchesToFollowTheCurrentPlayer()
    {
        using (var game = new Game())
        {
            string follow = Game.LastLook(game.Start(Game.Board() + "press Camera\nwait 3\nlook\n"));
            Assert.Contains("view: follow Player 1", follow);
            Transform follower = Game.Piece<CharecterMovement>(0).camFollower;
            // The camera sits 6 units behind and 6 above the follower of the player to move.
            Assert.True(Vector3.Distance(Camera.main.transform.position, follower.position - follower.forward * 6f + Vector3.up * 6f) < 0.5f);

            // Once the turn passes, the camera switches to Player 2, and a second Camera press
            // returns to the default view.
            Assert.Contains("view: follow Player 2", Game.LastLook(game.Do(Game.Moves(0, 2) + "look\n")));
            Assert.Contains("view: default", Game.LastLook(game.Do("press Camera\nlook\n")));
        }
    }
}

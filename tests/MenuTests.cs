/*
 * Checks the main menu through the Game driver. Covered are what a first launch stores and how
 * later launches and version changes read it back, player-count, character and dice choice, the
 * level list, muting, the information panels, and Escape quitting. Results are read from
 * GameManager statics, PlayerPrefs and the last look. Each Start resets statics but keeps the
 * Game's prefs file, so later Starts in a test see what earlier ones stored.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstLaunchGivesGemsAndSoundAndLaterLaunchesReadThemBack()
    {
        using (var game = new Game())
        {
            string first = game.Start("look\npress Sound\n");
            // A first launch grants 15 gems, stores Version "1.0" and shows sound on. The Sound
            // press then stores the muted state read on the next launch.
            Assert.Equal(15, GameManager.GemCount);
            Assert.Equal("1.0", PlayerPrefs.GetString("Version"));
            Assert.Contains("image: Sound On", first);
            // Set straight in prefs so the next Start must read 7 back.
            PlayerPrefs.SetInt("Gem", 7);

            string later = game.Start("look\n");
            Assert.Equal(7, GameManager.GemCount);
            Assert.Contains("image: Sound Off", later);

            // A launch whose version string differs from the stored one shows sound on again, even
            // after muting, and keeps the 7 gems. Relaunching with the same version keeps the
            // mute, while 1.10 and then 1.10.1 each count as a change.
            string update = game.Start("look\npress Sound\n", "--version 1.9");
            Assert.Contains("image: Sound On", update);
            Assert.Equal(7, GameManager.GemCount);
            Assert.Contains("image: Sound Off", game.Start("look\n", "--version 1.9"));
            Assert.Contains("image: Sound On", game.Start("look\npress Sound\n", "--version 1.10"));
            Assert.Contains("image: Sound On", game.Start("look\n", "--version 1.10.1"));
        }
    }

    [Fact]
    public void PlayerCountSetsModeDefaultNamesLabelsAndPicture()
    {
        using (var game = new Game())
        {
            string panel = Game.LastLook(game.Start("press Players\nwait 1.2\nlook\n"));
            Assert.Contains("button: 1 Player", panel);
            Assert.Contains("button: 4 Players", panel);

            // With three players the fourth character shows "-" instead of a name.
            string three = Game.LastLook(game.Do("press 3 Players\nwait 1.2\nlook\n"));
            Assert.Equal(PlayMode.Three, GameManager.playMode);
            Assert.Contains("image: Three Players", three);
            Assert.Contains("character Character_2: Player 3", three);
            Assert.Contains("character Character_3: -", three);

            string one = Game.LastLook(game.Do("press Players\nwait 1.2\npress 1 Player\nwait 1.2\nlook\n"));
            Assert.Equal(PlayMode.One, GameManager.playMode);
            Assert.Contains("image: Vs Computer", one);
            Assert.Contains("character Character_1: Comp", one);
            // The computer's name carries a trailing space.
            Assert.Equal(new[] { "Player 1", "Comp " }, new[] { GameManager.names[0], GameManager.names[1] });
        }
    }

    [Fact]
    public void PickedCharactersTakeTypedOrDefaultNamesAndTheComputerIsComp()
    {
        using (var game = new Game())
        {
            // Clicking a character asks for a name and names the pick being made.
            string asked = Game.LastLook(game.Start("press Characters\nwait 1.5\nclick Character_2\nwait 1\nlook\n"));
            Assert.Contains("field: Name = ", asked);
            Assert.Contains("text: Select 1st player", asked);

            string second = Game.LastLook(game.Do("type Name Bob\npress OK\nwait 1.5\nlook\n"));
            Assert.Contains("character Character_2: Bob", second);
            Assert.Contains("text: Select 2nd player", second);

            // An empty typed name falls back to the default for the second pick, "Player 2".
            // selectedCharacterIDs keeps pick order, so picks 2 then 0 give [2, 0].
            string done = Game.LastLook(game.Do("click Character_0\nwait 1\ntype Name\npress OK\nwait 1.5\nlook\n"));
            Assert.Contains("character Character_0: Player 2", done);
            Assert.DoesNotContain("Select", done);
            Assert.Equal(new[] { "Bob", "Player 2" }, new[] { GameManager.names[0], GameManager.names[1] });
            Assert.Equal(new[] { 2, 0 }, GameManager.selectedCharacterIDs);

            // In one-player mode only the first pick asks for a name. The second character becomes
            // Comp without a prompt, and the IDs come out [3, 1].
            string computer = game.Start("press Players\nwait 1.2\npress 1 Player\nwait 1.2\npress Characters\nwait 1\n" +
                "click Character_3\nwait 1\ntype Name Ann\npress OK\nwait 1\nclick Character_1\nwait 1\nlook\n");
            Assert.Contains("character Character_3: Ann", computer);
            Assert.Contains("character Character_1: Comp", computer);
            Assert.Equal(new[] { 3, 1 }, GameManager.selectedCharacterIDs);
        }
    }

    [Fact]
    public void DiceChoiceKeepsTheDieAndDropsAPreview()
    {
        using (var game = new Game())
        {
            string panel = Game.LastLook(game.Start("press Dice\nwait 1.5\nlook\n"));
            Assert.Contains("text: Select dice", panel);
            Assert.Contains("die Dice_2", panel);

            // Choosing Dice_2 sets selectedDice to 2 and swaps the list of dice for a preview
            // clone.
            string chosen = Game.LastLook(game.Do("click Dice_2\nwait 1.5\nlook\n"));
            Assert.Equal(2, GameManager.selectedDice);
            Assert.Contains("preview Dice_2(Clone)", chosen);
            Assert.DoesNotContain("die Dice_", chosen);
        }
    }

    [Fact]
    public void PlayListsTheLevelsAndALevelLoadsTheBoard()
    {
        using (var game = new Game())
        {
            string list = Game.LastLook(game.Start("press Play\nwait 1.2\nlook\n"));
            // Each level lists its name, grid size and cell count: Garden is 5 by 6 with 30 cells
            // and Jungle 8 by 8 with 64.
            Assert.Contains("text: Garden\ntext: 5 X 6\ntext: 30", list.Replace("\r", ""));
            Assert.Contains("image: Jungle Picture\ntext: Jungle\ntext: 8 X 8\ntext: 64", list.Replace("\r", ""));

            string board = game.Do("press Jungle\nwait 0.5\nlook\n");
            Assert.Contains("scene 1", board);
            Assert.Equal(1, GameManager.selectedLevel);
            Assert.Equal(64, GameObject.Find("PositionHolder").transform.childCount);
        }
    }

    [Fact]
    public void SoundOffIsStoredAndSilencesTheGame()
    {
        using (var game = new Game())
        {
            string off = game.Start("press Sound\nlook\npress About\nwait 1.2\npress About Close\nwait 1.2\n");
            Assert.Contains("image: Sound Off", off);
            // The mute is stored as the string "true". While muted no "sound:" line appears, even
            // for the About presses. Turning sound back on brings the button sound back.
            Assert.Equal("true", PlayerPrefs.GetString("isMute"));
            Assert.DoesNotContain("sound:", off);

            string on = game.Do("press Sound\nlook\npress About\n");
            Assert.Contains("image: Sound On", on);
            Assert.Contains("sound: Button", on);
        }
    }

    [Fact]
    public void InfoPanelsOpenAndClose()
    {
        using (var game = new Game())
        {
            string about = Game.LastLook(game.Start("press About\nwait 1.2\nlook\n"));
            Assert.Contains("button: About Close", about);
            Assert.DoesNotContain("button: Play", about);
            Assert.DoesNotContain("About Close", Game.LastLook(game.Do("press About Close\nwait 1.2\nlook\n")));

            string help = Game.LastLook(game.Do("press Help\nwait 1.2\nlook\npress Help Close\nwait 1.2\n"));
            Assert.Contains("button: Help Close", help);

            string menu = Game.LastLook(game.Do("press Menu\nwait 1.2\npress Instructions\nlook\n"));
            Assert.Contains("text: Tap the die or swipe up to throw it", menu);
            Assert.DoesNotContain("Tap the die", Game.LastLook(game.Do("press Instructions Close\nlook\n")));

            string names = Game.LastLook(game.Do("press Names\nlook\n"));
            // The default two-player names panel has a Name2 field and no Name3.
            Assert.Contains("field: Name2 = ", names);
            Assert.DoesNotContain("Name3", names);

            // Closing both panels leaves no fields and brings the Play button back.
            string closed = Game.LastLook(game.Do("press Names Close\npress Menu Close\nwait 1.2\nlook\n"));
            Assert.DoesNotContain("field:", closed);
            Assert.DoesNotContain("button: Menu Close", closed);
            Assert.Contains("button: Play", closed);
        }
    }

    [Fact]
    public void EscapeInTheMenuEndsTheProgram()
    {
        using (var game = new Game())
        {
            // Escape in the menu sets Engine.quit, and the look command then prints no scene.
            string output = game.Start("key Escape\nlook\n");
            Assert.True(Engine.quit);
            Assert.DoesNotContain("scene", output);
        }
    }
}

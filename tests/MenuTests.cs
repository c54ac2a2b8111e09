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
            Assert.Equal(15, GameManager.GemCount);
            Assert.Equal("1.0", PlayerPrefs.GetString("Version"));
            Assert.Contains("image: Sound On", first);
            PlayerPrefs.SetInt("Gem", 7);

            string later = game.Start("look\n");
            Assert.Equal(7, GameManager.GemCount);
            Assert.Contains("image: Sound Off", later);

            string update = game.Start("look\n", "--version 1.1");
            Assert.Contains("image: Sound On", update);
            Assert.Equal(7, GameManager.GemCount);
        }
    }
}

/*
 * Exercises the advert paths through the Game driver: rewarded videos offered on trap and
 * snake-bite cells, fallback from Unity Ads to AdMob when AdNetworks reports no fill, skipped
 * views, the cap on in-game bonuses, and banner and interstitial calls made directly on
 * AdsController. Each test starts the program with Start, sometimes flipping AdNetworks switches
 * in the before callback so the static reset does not wipe them. It then sends commands with Do
 * and checks the printed "ad:" and "analytics:" lines and the last look.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests
{
    // Player 1 trapped on cell 7, at the start of its next turn.
    static readonly string TrapOffer = Game.Board() + Game.Moves(0, 1, 2, 6) + "press Debug 2\nwait 2\n";

    [Fact]
    public void RewardedAdReleasesTheTrapOnceAndOffersStopAtTheCap()
    {
        using (var game = new Game())
        {
            // LastLook drops everything before the final "scene " line, so the button must be
            // present in the look taken after the trap turn.
            string offer = Game.LastLook(game.Start(TrapOffer + "look\n"));
            Assert.Contains("button: View advert Button", offer);

            // With Unity Ads filling, the Unity rewarded video plays. Its reward unlocks the trap
            // and leaves the turn with Player 1.
            string rewarded = game.Do("press View advert Button\nwait 0.5\nlook\n");
            Assert.Contains("ad: unity rewardedVideo", rewarded);
            Assert.Contains("analytics: RewardedVideo powerUps=Trap adSources=UnityAds", rewarded);
            // rewardCount is static and Fresh resets it on every Start, so 1 here counts only this
            // view.
            Assert.Equal(1, GameController.rewardCount);
            Assert.DoesNotContain("Trapped!", Game.LastLook(rewarded));
            Assert.Contains("turn: Player 1", Game.LastLook(rewarded));

            // Lowering the cap to 1 after one reward means Player 2 landing on the trap at cell 7
            // must get no offer, and rewardCount stays at 1.
            GameController.instance.maxIngameAdBonus = 1;
            string capped = game.Do(Game.Moves(0, 1, 1, 2, 6, 2) + "press Debug 2\nwait 1.5\nlook\n");
            Assert.Contains("piece Player 2: cell 7", capped);
            Assert.DoesNotContain("Trapped!", capped);
            Assert.Equal(1, GameController.rewardCount);
        }
    }

    [Fact]
    public void AdMobRewardCuresTheSnakeBiteWhenUnityAdsHasNoFill()
    {
        using (var game = new Game())
        {
            // Setting unityAdsFill in before keeps it false after Fresh. Player 1 goes to cell 1,
            // climbs from 4 to 14, and Debug 3 lands it on the snake at 17.
            game.Start(Game.Board() + Game.Moves(0, 1, 2, 3, 2) + "press Debug 3\nwait 2.5\n", before: () => AdNetworks.unityAdsFill = false);
            string cured = game.Do("press View advert Button\nwait 4\nlook\n");
            Assert.Contains("ad: admob rewarded video", cured);
            Assert.Contains("analytics: RewardedVideo powerUps=AntiVenom adSources=GoogleAdMob", cured);
            Assert.DoesNotContain("Snake Bite", cured);
            // The cured piece stays on 17 instead of sliding down to 6, and the turn moves on.
            Assert.Contains("piece Player 1: cell 17", Game.LastLook(cured));
            Assert.Contains("turn: Player 2", Game.LastLook(cured));

            // A new board's ads component alone answers the shared video: one reward, one reload.
            game.Do("press Pause\npress Home\nwait 0.5\n" + Game.Board() + Game.Moves(0, 1, 2, 3, 2) + "press Debug 3\nwait 2.5\n");
            string again = game.Do("press View advert Button\nwait 4\n");
            // Regex counts over this Do's whole output, so a second reward line or a second "Ad
            // loaded" line fails the test.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(again, "analytics: RewardedVideo"));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(again, "Ad loaded"));
        }
    }

    [Fact]
    public void SkippedAdGivesNothing()
    {
        using (var game = new Game())
        {
            game.Start(TrapOffer);
            // Set after Start, so Fresh does not reset it.
            AdNetworks.viewerSkips = true;
            string skipped = game.Do("press View advert Button\nwait 3\nlook\n");
            Assert.Contains("ad: unity rewardedVideo", skipped);
            // No "RewardedVideo" analytics line and a rewardCount of 0 show the skip earned
            // nothing. The turn still passes to Player 2.
            Assert.DoesNotContain("RewardedVideo", skipped);
            Assert.Equal(0, GameController.rewardCount);
            Assert.Contains("turn: Player 2", Game.LastLook(skipped));
        }
    }

    [Fact]
    public void WithoutFillOffersOutsideSinglePlayerPassAtOnce()
    {
        using (var game = new Game())
        {
            // With neither network filling, Player 1 reaches 17, is bitten to 6 without any offer,
            // then steps 1 onto the trap at 7. The final look shows cell 7 and Player 2 to move.
            string output = game.Start(Game.Board() + Game.Moves(0, 1, 2, 3, 2, 3, 2, 1, 2) + "look\n", before: () =>
            {
                AdNetworks.unityAdsFill = false;
                AdNetworks.adMobFill = false;
            });
            Assert.DoesNotContain("Snake bite!", output);
            Assert.DoesNotContain("Trapped!", output);
            Assert.DoesNotContain("ad: admob banner", output);
            Assert.Contains("Failed No fill", output);
            Assert.Contains("piece Player 1: cell 7", Game.LastLook(output));
            Assert.Contains("turn: Player 2", Game.LastLook(output));
        }
    }

    [Fact]
    public void AdMobBannerAndInterstitialDoWhatTheySay()
    {
        using (var game = new Game())
        {
            Assert.Contains("ad: admob banner shown", game.Start(Game.Board()));
            // The captured text joins the Do output with HideAds's own output.
            Assert.Contains("ad: admob banner hidden", game.Do("wait 0.1\n") + Game.Capture(AdsController.HideAds));
            Assert.Contains("ad: admob banner shown", Game.Capture(AdsController.ShowBanAds));
            // A second ShowBanAds while the banner is up prints no "ad:" line.
            Assert.DoesNotContain("ad:", Game.Capture(AdsController.ShowBanAds));
            Assert.Contains("ad: admob banner destroyed", Game.Capture(AdsController.DestroyAds));

            // With b4showFullAds at 2, the first ShowIntAds after a load is silent and the next
            // one shows. The pattern repeats after the reload wait.
            Object.FindObjectOfType<AdsController>().b4showFullAds = 2;
            Game.Capture(AdsController.ReqIntAds);
            game.Do("wait 0.1\n");
            Assert.DoesNotContain("ad:", Game.Capture(AdsController.ShowIntAds));
            Assert.Contains("ad: admob interstitial", Game.Capture(AdsController.ShowIntAds));
            game.Do("wait 0.1\n");
            Game.Capture(AdsController.ShowIntAds);
            Assert.Contains("ad: admob interstitial", Game.Capture(AdsController.ShowIntAds));
        }
    }

    [Fact]
    public void GameEndShowsTheInterstitialFromUnityAdsElseAdMob()
    {
        using (var game = new Game())
        {
            game.Start(Game.Board("1 Player"));
            string won = game.MovesAgainstTheComputer(1, 3, 2, 6, 6, 1) + game.Do("wait 9\nlook\n");
            // 16 is one more than the 15 gems of a first launch.
            Assert.Equal(16, GameManager.GemCount);
            Assert.Contains("text: Game complete", Game.LastLook(won));
            Assert.Contains("ad: unity video", won);

            // A second Start on the same Game resets statics. This time Unity Ads has no fill, so
            // the end-of-game interstitial comes from AdMob.
            game.Start(Game.Board("1 Player"), before: () => AdNetworks.unityAdsFill = false);
            string admob = game.MovesAgainstTheComputer(1, 3, 2, 6, 6, 1) + game.Do("wait 9\n");
            Assert.Contains("ad: admob interstitial", admob);
            Assert.DoesNotContain("ad: unity", admob);
        }
    }
}

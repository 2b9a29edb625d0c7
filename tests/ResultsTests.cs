/*
 * Checks the end-of-level results: stars, score bonuses, what is saved, world and heart unlocks,
 * challenge completion, and the bars offered after a win or a loss. Win loads a level and, after
 * 0.1 s, sets the final score, trampolines left and ace directly on GameplayManager. It then calls
 * LevelManager.EndLevel and waits twelve seconds for the results screen. Assertions read
 * EndLevelUI, the labels and the GameManager statics, often after GameManager.Load to show the
 * result reached the save.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultsTests
{
    // Every level scene has nine bricks and LevelData 5 trampolines, stars 2 and 3, multiplier 2:
    // one star at 900 points, two at 2100, three at 2700, and 600 points a trampoline left.
    static void Win(string level, int score, int trampolinesLeft, bool ace)
    {
        Play.Scene(level);
        Play.Input("wait 0.1");
        GameplayManager.instance.score = score;
        GameplayManager.instance.trampolinesLeft = trampolinesLeft;
        GameplayManager.ace = ace;
        LevelManager.instance.EndLevel();
        Play.Input("wait 12");
    }

    static string Text(string name) { return Play.Find<Text>(name).text; }

    [Fact]
    public void AWinSavesItsStarsAndScoreAndUnlocksTheNextLevel()
    {
        Play.FreshSave();
        // 2100 plus 600 for the one trampoline left makes 2700, the three-star mark, which is also
        // the high score saved.
        Win("level_1_4", 2100, 1, false);
        Assert.Equal(3, EndLevelUI.instance.STARS);
        Assert.Equal("SMASHING!", Text("Header"));
        // The replay is offered and the smashy's mesh takes the ball's place.
        Assert.NotNull(GameObject.Find("Replay"));
        Assert.NotNull(GameObject.Find("Smashy0(Clone)"));
        Assert.Null(GameObject.Find("Ball"));
        GameManager.Load();
        Assert.Equal(3, GameManager.stars[0, 3]);
        Assert.Equal(3, GameManager.smashystars[0, 0, 3]);
        Assert.Equal(2700, GameManager.highscores[0, 3]);
        // Winning level index 3 unlocks index 4, level 1-5.
        Assert.True(GameManager.unlockedlevels[0, 4]);
    }

    [Fact]
    public void StarsNeedTheirThresholdsAndABetterRunKeepsTheBest()
    {
        Play.FreshSave();
        // 1400 + 600 = 2000, past 900 but short of 2100, is one star, and MyScore shows that
        // total.
        Win("level_1_4", 1400, 1, false);
        Assert.Equal(1, EndLevelUI.instance.STARS);
        Assert.Equal("2000", Text("MyScore"));
        // 0 + 600 = 600 earns no star, and the saved stars and high score keep the earlier run's 1
        // and 2000.
        Win("level_1_4", 0, 1, false);
        Assert.Equal(0, EndLevelUI.instance.STARS);
        Assert.Equal(1, GameManager.stars[0, 3]);
        GameManager.Load();
        Assert.Equal(2000, GameManager.highscores[0, 3]);
    }

    [Fact]
    public void NoTrampolineLeftEarnsTheClutchAndAnUnbrokenComboTheAce()
    {
        Play.FreshSave();
        // With no trampolines left and the ace kept, the bonuses add 1200 and 1201 to a score of
        // 0. That gives 2401, past 2100 but short of 2700, so two stars.
        Win("level_1_4", 0, 0, true);
        Assert.Equal("CLUTCH +1200", Text("Clutch"));
        Assert.Equal("ACE +1201", Text("Ace"));
        Assert.Equal(2401, GameManager.highscores[0, 3]);
        Assert.Equal(2, EndLevelUI.instance.STARS);
    }

    [Fact]
    public void ReachingAWorldsStarsUnlocksItAndItsBarGoesThere()
    {
        Play.FreshSave();
        // A three-star win with a ready ad puts the ad offer in the Label, as a test below shows,
        // so ads are turned off to leave the unlock message there.
        UnityEngine.Advertisements.Advertisement.ready = false;
        // 23 levels at three stars give 69. A three-star win on index 24 (900 + 5 × 600 = 3900)
        // brings the total to 72, past 70, and the score on level 1-30 meets the other condition.
        for (int l = 0; l < 23; l++) GameManager.stars[0, l] = 3;
        GameManager.highscores[0, 29] = 1;
        Win("level_1_25", 900, 5, false);
        Assert.True(GameManager.unlockedworlds[1]);
        Assert.Equal("WORLD 2 UNLOCKED!", Text("Label"));
        Play.Input("click WorldBar(Clone)", "wait 0.1");
        Assert.Equal("worlds", Application.loadedLevelName);
        Assert.Equal("World 2", Text("WorldHeader"));
    }

    [Fact]
    public void LoveFromWinsOffersAHeartThatRaisesTheSmashysHearts()
    {
        Play.FreshSave();
        GameManager.unlockedsmashies[1] = true;
        GameManager.currentSmashy = 1;
        GameManager.smashylove[1] = 22;
        // 900 + 600 = 1500 is one star.
        Win("level_1_4", 900, 1, false);
        // One star on a first clear is worth 1 + 2 love.
        Assert.Equal(25, GameManager.smashylove[1]);
        Assert.Equal("Bomby LOVES YOU!!!", Text("Label"));
        // The heart bar raises both max and current hearts to 4, and the reload shows both were
        // saved.
        Play.Input("click HeartBar(Clone)");
        GameManager.Load();
        Assert.Equal(4, GameManager.smashyMAXhearts[1]);
        Assert.Equal(4, GameManager.smashyhearts[1]);
    }

    [Fact]
    public void ThreeStarsWithTheLevelsChallengeSmashyCompleteTheChallenge()
    {
        Play.FreshSave();
        // Ads are off so that the challenge message, not an ad offer, fills the Label after this
        // three-star win.
        UnityEngine.Advertisements.Advertisement.ready = false;
        GameManager.unlockedsmashies[7] = true;
        Play.Scene("menu");
        // 1-9 is Flamey's challenge.
        Win("level_1_9", 2100, 1, false);
        // The completed challenge is counted on smashy 0, the one played, and Detail shows it as 1
        // of 5.
        Assert.Equal(1, GameManager.activeChallenges[0]);
        Assert.Equal("CHALLENGE COMPLETE!", Text("Label"));
        Assert.Equal("1/5", Text("Detail"));
    }

    [Fact]
    public void AReadyAdIsOfferedForThreeStarsAndWatchingItPaysAndMarksTheLevel()
    {
        Play.FreshSave();
        GameManager.coins = 10;
        // A three-star win (2700) with an ad ready offers 75 coins. Ten coins is below the fifty
        // that brings pachinko in the next test.
        Win("level_1_4", 2100, 1, false);
        Assert.Equal("Watch ad for 75 coins", Text("Label"));
        Assert.Null(GameObject.Find("PachinkoBar(Clone)"));
        Play.Input("click AdBar(Clone)", "wait 1.1");
        // After the ad, 10 + 75 = 85 coins, enough for the pachinko bar, and watched_ad marks
        // level index 3 in the save.
        Assert.Equal(85, GameManager.coins);
        GameManager.Load();
        Assert.True(GameManager.watched_ad[0, 3]);
        Assert.NotNull(GameObject.Find("PachinkoBar(Clone)"));
    }

    [Fact]
    public void WithoutAnAdFiftyCoinsOfferPachinkoAndAnEmptyScreenAsksForARating()
    {
        Play.FreshSave();
        GameManager.coins = 50;
        // 1500 points is one star, so no ad is offered although one is ready, and fifty coins
        // bring the pachinko bar.
        Win("level_1_4", 900, 1, false);
        Assert.NotNull(GameObject.Find("PachinkoBar(Clone)"));
        Assert.Null(GameObject.Find("AdBar(Clone)"));
        GameManager.coins = 0;
        GameManager.highscores[0, 14] = 1;
        // With coins at 0 the rating bar shows, and FLAGS[1] is set.
        Win("level_1_5", 900, 1, false);
        Assert.NotNull(GameObject.Find("RateBar(Clone)"));
        Assert.True(GameManager.FLAGS[1]);
    }

    [Fact]
    public void TheNextBarGoesOnToTheNextLevelOrWorldOrTheEnding()
    {
        Play.FreshSave();
        Win("level_1_4", 900, 0, false);
        Play.Input("click NextButton", "wait 0.1");
        Assert.Equal("level_1_5", Application.loadedLevelName);
        // The last level of a world labels its next bar World, which leads to world select.
        Win("level_1_30", 900, 0, false);
        Assert.Equal("World", Text("NextLabel"));
        Play.Input("click NextButton", "wait 0.1");
        Assert.Equal("worlds", Application.loadedLevelName);
        // The first win on level 4-30 goes to cutscene2; the same win repeated goes to level_3_31.
        Win("level_4_30", 900, 0, false);
        Play.Input("click NextButton", "wait 0.1");
        Assert.Equal("cutscene2", Application.loadedLevelName);
        Win("level_4_30", 900, 0, false);
        Play.Input("click NextButton", "wait 0.1");
        Assert.Equal("level_3_31", Application.loadedLevelName);
    }

    [Fact]
    public void TheLoseScreenCountsATryOffersPachinkoAndInRelayMarksTheSmashyDead()
    {
        Play.FreshSave();
        GameManager.unlockedlevels[0, 3] = true;
        GameManager.coins = 50;
        LevelManager.RELAY_MODE = true;
        LevelManager.RELAY_DEAD = new bool[GameManager.smashies.Length];
        Play.Scene("level_1_4");
        Play.Launch();
        // In relay mode a loss counts one try and marks smashy 0, the one played, as dead.
        Play.Input("hit Ball Death", "wait 0.1");
        Assert.Equal(1, EndLevelUI.tries);
        Assert.True(LevelManager.RELAY_DEAD[0]);
        // With 50 coins the lose screen pops up the pachinko offer, and clicking it loads
        // pachinko.
        Assert.Contains("popup", Play.Find<Animator>("PachinkoOffer").triggers);
        Play.Input("click PachinkoOffer", "wait 1.1");
        Assert.Equal("pachinko", Application.loadedLevelName);
    }
}

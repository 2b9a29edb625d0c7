/*
 * Plays level scenes through scripted input lines and checks how the game behaves in play: winning
 * and losing, the trampoline supply, the combo multiplier, each brick kind, pause and restart, the
 * tutorial window, moving parts, smashy choice and the level gadgets. Every test begins with
 * Play.FreshSave, which resets the static game state the tests otherwise share. It then loads a
 * scene with Play.Scene and drives it with Play.Input lines: waits, keys, touches, clicks, and
 * "hit" or "apart" lines naming two objects. Most tests call Play.Launch first, which draws one
 * trampoline from (-1,-2) to (1,-2) before anything is checked.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void TheExampleInputPlaysLevelOneOneToAWin()
    {
        Play.FreshSave();
        Play.Scene("level_1_1");
        // ExampleInput climbs from the test binary folder to the first folder holding
        // example/level_1_1.txt, so the recorded run plays unchanged.
        Play.Input(File.ReadAllLines(Play.ExampleInput("level_1_1.txt")));
        Assert.True(LevelManager.instance.end);
        Assert.NotNull(GameObject.Find("WinScreen(Clone)"));
        Assert.Equal(9, GameplayManager.instance.bricksDestroyed);
    }

    [Fact]
    public void ABallThatFallsOutLosesTheLevel()
    {
        Play.FreshSave();
        Play.Scene("level_1_4");
        Play.Launch();
        // Half a second after touching Death is enough for the lose screen to appear and for its
        // animator to get the endlevel trigger.
        Play.Input("hit Ball Death", "wait 0.5");
        Assert.NotNull(GameObject.Find("LoseScreen(Clone)"));
        Assert.False(LevelManager.instance.active);
        Assert.Contains("endlevel", Play.Find<Animator>("LoseScreen(Clone)").triggers);
    }

    [Fact]
    public void ATrampolineCountsOnceAgainstTheSupplyWhicheverWayItDies()
    {
        Play.FreshSave();
        Play.Scene("level_1_4");
        Play.Launch();
        // Launch drew the first of five trampolines. Whether this hit or the four-second wait
        // removes it, the supply drops only once, to 4, and the TrampolineCount label matches.
        Play.Input("hit Ball Trampoline(Clone) 0 -2", "wait 4");
        Assert.Equal(4, GameplayManager.instance.trampolinesLeft);
        Assert.Equal("4", Play.Find<UnityEngine.UI.Text>("TrampolineCount").text);
        Assert.Null(GameObject.Find("Trampoline(Clone)"));
        // A stroke shorter than 0.7 is a tap: no trampoline, none used.
        Play.Input("down 0 -2", "move 0.2 -2", "up 0.2 -2", "wait 1");
        Assert.Equal(4, GameplayManager.instance.trampolinesLeft);
        // A touch rejected above the dotted line leaves the last trampoline where it was.
        Play.Input("down 0 -1.2", "move 1.5 -1.2", "up 1.5 -1.2", "wait 0.3", "down 0 -0.6", "move 2 -0.6", "up 0.3 -0.6", "wait 0.1");
        // The first stroke, (0,-1.2) to (1.5,-1.2), is kept at its midpoint x = 0.75. The second
        // starts at y -0.6, above the line, and is refused, so the kept trampoline is neither
        // moved nor replaced.
        Assert.Equal(new Vector3(0.75f, -1.2f, 0), GameObject.Find("Trampoline(Clone)").transform.position);
    }

    [Fact]
    public void TheComboRisesOnBouncesThatBrokeBricksAndABareBounceDropsItAndTheAce()
    {
        Play.FreshSave();
        Play.Scene("level_1_4");
        Play.Launch();
        // Each round bounces off the trampoline, parts from it, then breaks a brick. The first
        // brick scores 100 at multiplier 1.
        Play.Input("hit Ball Trampoline(Clone) 0 -2", "apart Ball Trampoline(Clone)", "hit Ball Brick1", "wait 0.02");
        Assert.Equal(100, GameplayManager.instance.score);
        // The bounce after Brick1 broke raises the multiplier to 1.5, so Brick2 adds 100 × 1.5 =
        // 150 for 250 in total, and the unbroken run keeps the ace.
        Play.Input("hit Ball Trampoline(Clone) 0 -2", "apart Ball Trampoline(Clone)", "hit Ball Brick2", "wait 0.02");
        Assert.Equal(1.5f, GameplayManager.instance.scoreMultiplier);
        Assert.Equal(250, GameplayManager.instance.score);
        Assert.True(GameplayManager.ace);
        // This bounce follows Brick2's break, so the multiplier climbs to 2 even though no brick
        // is hit this round.
        Play.Input("hit Ball Trampoline(Clone) 0 -2", "apart Ball Trampoline(Clone)", "wait 0.02");
        Assert.Equal(2f, GameplayManager.instance.scoreMultiplier);
        // This bounce follows one that broke nothing, so the multiplier falls back to 1 and the
        // ace is lost.
        Play.Input("hit Ball Trampoline(Clone) 0 -2", "wait 0.02");
        Assert.Equal(1f, GameplayManager.instance.scoreMultiplier);
        Assert.False(GameplayManager.ace);
    }

    [Fact]
    public void EachBrickKindBreaksAsItsKindSays()
    {
        Play.FreshSave();
        Play.Scene("level_1_4");
        Play.Launch();
        // Tough's first hit strips its Outline child and leaves the brick standing; the next test
        // breaks it with a second hit.
        Play.Input("hit Ball Tough", "wait 0.2");
        Assert.Null(GameObject.Find("Outline"));
        Assert.NotNull(GameObject.Find("Tough"));
        // A ball hit does not break Solid; only the explosion at the end does.
        Play.Input("hit Ball Solid", "wait 0.1");
        Assert.NotNull(GameObject.Find("Solid"));
        Play.Input("hit Ball Gold", "wait 0.1");
        // Hitting Gold leaves objects tagged coin in the scene.
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("coin"));
        // From above, the one-sided brick holds.
        GameObject.Find("Ball").transform.position = new Vector3(0, 4, 0);
        Play.Input("hit Ball OneSided", "wait 0.1");
        Assert.NotNull(GameObject.Find("OneSided"));
        // Counts bricks left out of the level's nine, so the Regen check holds whatever the
        // earlier hits broke.
        int left = 9 - GameplayManager.instance.bricksDestroyed;
        Play.Input("hit Ball Regen", "wait 0.1");
        Assert.Equal(left - 1, 9 - GameplayManager.instance.bricksDestroyed);
        // After the 0.32 s wait Explode is gone and Explosion(Clone) exists, and that explosion's
        // hit is what breaks Solid.
        Play.Input("hit Ball Explode", "wait 0.32", "hit Explosion(Clone) Solid", "wait 0.1");
        Assert.Null(GameObject.Find("Solid"));
        Assert.Null(GameObject.Find("Explode"));
    }

    [Fact]
    public void ARegrownBrickMustBeBrokenAgainBeforeTheLevelEnds()
    {
        Play.FreshSave();
        Play.Scene("level_1_4");
        Play.Launch();
        // Regen is broken and, 2.1 seconds later, has grown back, so it is unbroken when the other
        // bricks are cleared.
        Play.Input("hit Ball Regen", "wait 2.1");
        foreach (string brick in new[] { "Brick1", "Brick2", "Gold", "OneSided" }) Play.Input("hit Ball " + brick);
        // Tough needs two hits with a pause between them, and Solid falls only to the explosion,
        // as in the test above.
        Play.Input("hit Ball Tough", "wait 0.2", "hit Ball Tough", "hit Ball Explode", "wait 0.32", "hit Explosion(Clone) Solid", "wait 0.1");
        Assert.False(LevelManager.instance.end);
        // The ball is parted from Regen before the new hit; breaking Regen a second time ends the
        // level.
        Play.Input("apart Ball Regen", "hit Ball Regen", "wait 0.1");
        Assert.True(LevelManager.instance.end);
    }

    [Fact]
    public void PauseStopsPlayAndDrawingUntilResumed()
    {
        Play.FreshSave();
        Play.Scene("level_1_4");
        Play.Launch();
        Play.Input("key Escape");
        Assert.False(LevelManager.instance.active);
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameObject.Find("PauseWindow").activeSelf);
        // A full stroke drawn while paused makes nothing: Single finds only the trampoline Launch
        // drew.
        Play.Input("down -1 -2", "move 1 -2", "up 1 -2", "wait 0.5");
        Assert.Single(Object.FindObjectsOfType<Trampoline>());
        Play.Input("click Resume");
        Assert.True(LevelManager.instance.active);
        Assert.Equal(1, Time.timeScale);
        // Before the first ball, Escape leaves for the menu instead.
        Play.Scene("level_1_4");
        // With no Launch, no ball is in play yet, and Escape then loads the menu scene instead of
        // pausing.
        Play.Input("wait 0.1", "key Escape", "wait 0.1");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void RestartIsAForcedLossThatReloadsTheLevel()
    {
        Play.FreshSave();
        Play.Scene("level_1_4");
        Play.Launch();
        // Restart in the pause window goes through the lose screen and sets the time scale back
        // from the pause's 0 to 1.
        Play.Input("click Pause", "click PauseRestart", "wait 0.1");
        Assert.NotNull(GameObject.Find("LoseScreen(Clone)"));
        Assert.Equal(1, Time.timeScale);
        // The lose screen's restart button reloads the same level, and no lose screen is left
        // behind.
        Play.Input("click RestartButton", "wait 0.1");
        Assert.Equal("level_1_4", Application.loadedLevelName);
        Assert.Null(GameObject.Find("LoseScreen(Clone)"));
    }

    [Fact]
    public void TheTutorialWindowHoldsLevelOneOneUntilClosedAndOnlyOnce()
    {
        Play.FreshSave();
        Play.Scene("level_1_1");
        // On a fresh save, level_1_1 opens its tutorial within two seconds and holds the level
        // inactive until Close is clicked.
        Play.Input("wait 2");
        Assert.False(LevelManager.instance.active);
        Assert.Equal("Draw a trampoline below the line", Play.Find<UnityEngine.UI.Text>("TutorialText").text);
        Play.Input("click Close", "wait 0.1");
        Assert.True(LevelManager.instance.active);
        // On the second visit no tutorial appears and nothing holds the level.
        Play.Scene("level_1_1");
        Play.Input("wait 2");
        Assert.Null(GameObject.Find("TutorialWindow(Clone)"));
        Assert.True(LevelManager.instance.active);
    }

    [Fact]
    public void TheLevelsMovingPartsStartWithTheLevelAndThePlayer()
    {
        Play.FreshSave();
        Play.Scene("level_1_4");
        Play.Input("wait 0.02");
        Vector3 mover = GameObject.Find("Mover").transform.position, invader = GameObject.Find("Invader").transform.position;
        Play.Input("wait 0.5");
        // Mover runs from the start of the level, while Invader stays put until play begins with
        // Launch.
        Assert.NotEqual(mover, GameObject.Find("Mover").transform.position);
        Assert.Equal(invader, GameObject.Find("Invader").transform.position);
        Play.Launch();
        Play.Input("wait 0.9");
        Assert.NotEqual(invader, GameObject.Find("Invader").transform.position);
        // Past its bound the steel brick turns back, even when drawing slows the frames after.
        Transform steel = GameObject.Find("SteelMover").transform;
        // Placed 0.01 short of the 4.75 the assertion checks against, so the brick must turn back
        // within the frames the moves produce.
        steel.position = new Vector3(4.74f, 3, 0);
        Play.Input("down -1 -2", "move 0 -2", "move 0.5 -2", "move 1 -2");
        Assert.True(steel.position.x < 4.75f);
    }

    [Fact]
    public void ThePaddlesFirstTapInTheLowerMiddleStartsPlay()
    {
        Play.FreshSave();
        Play.Scene("level_2_4");
        // A tap at x 3 is outside the lower middle and does not start the level; a tap at x 0
        // does.
        Play.Input("wait 0.1", "down 3 -3", "up 3 -3");
        Assert.False(LevelManager.instance.start);
        Play.Input("down 0 -3", "up 0 -3", "wait 0.1");
        Assert.True(LevelManager.instance.start);
        // The paddle's hit sends the ball downward faster than 25 units a second.
        Play.Input("hit Paddle Ball");
        Assert.True(Play.Find<Rigidbody2D>("Ball").velocity.y < -25);
    }

    [Fact]
    public void ASmashyPickedInTheLevelIsSavedAndLaunchedAndANewOneShowsItsTutorialOnce()
    {
        Play.FreshSave();
        // Bomby, smashy 1, is unlocked and marked as new, so picking it shows its tutorial and
        // clears newSmashy.
        GameManager.unlockedsmashies[1] = true;
        GUIManager.newSmashy = 1;
        Play.Scene("level_1_4");
        Play.Input("wait 0.1", "click ChangeSmashyButton", "wait 0.5");
        // While the picker is open the ball is gone, and Puffy, which is not unlocked on this
        // save, is not offered.
        Assert.Null(GameObject.Find("Ball"));
        Assert.Null(GameObject.Find("Puffy"));
        Play.Input("click Bomby", "wait 0.5");
        Assert.Equal("Bomby: a new smashy", Play.Find<UnityEngine.UI.Text>("TutorialText").text);
        Assert.Equal(0, GUIManager.newSmashy);
        Play.Input("click Close");
        Play.Launch();
        // Launch fires a clone of the picked smashy's ball, and that clone moves under physics
        // rather than being held kinematic.
        Assert.False(Play.Find<Rigidbody2D>("Ball(Clone)").isKinematic);
        // Reloading from the file shows the choice was written to the save during play.
        GameManager.Load();
        Assert.Equal(1, GameManager.currentSmashy);
    }

    [Fact]
    public void InRelayASmashyThatFellCannotBePickedAgain()
    {
        Play.FreshSave();
        GameManager.unlockedsmashies[1] = true;
        LevelManager.RELAY_MODE = true;
        Play.Scene("level_1_4");
        Play.Launch();
        // Smashy 0, the default, falls in level_1_4. In the next level it is missing from the
        // picker as Flamey, while Bomby is still offered.
        Play.Input("hit Ball Death", "wait 0.5");
        Play.Scene("level_1_5");
        Play.Input("wait 0.1", "click ChangeSmashyButton", "wait 0.1");
        Assert.Null(GameObject.Find("Flamey"));
        Assert.NotNull(GameObject.Find("Bomby"));
    }

    [Fact]
    public void CactysShotFiresShardsThatBreakBricks()
    {
        Play.FreshSave();
        GameManager.currentSmashy = 5;
        Play.Scene("level_1_4");
        Play.Launch();
        Play.Input("hit Ball Trampoline(Clone) 0 -2", "wait 0.05");
        Vector3 ball = GameObject.Find("Ball").transform.position;
        // A press on the ball's own position readies the shot and makes eight DestroyOnCollision
        // shards. The position is formatted with a dot decimal whatever the machine's culture.
        Play.Input(string.Format(System.Globalization.CultureInfo.InvariantCulture, "down {0} {1}", ball.x, ball.y));
        Assert.Equal(8, GameObject.FindObjectsOfType<DestroyOnCollision>().Length);
        // Releasing fires the shards. The one that hits Brick1 breaks it and is destroyed itself,
        // leaving seven.
        Play.Input("up 0 0", "wait 0.02", "hit Shard(Clone) Brick1", "wait 0.1");
        Assert.Null(GameObject.Find("Brick1"));
        Assert.Equal(7, GameObject.FindObjectsOfType<DestroyOnCollision>().Length);
    }

    [Fact]
    public void TheSwitchOpensItsReceiverAndClosesItWhenTimeRunsOut()
    {
        Play.FreshSave();
        Play.Scene("level_1_4");
        // As soon as the ball touches and leaves the switch, the door's collider is turned off.
        Play.Input("wait 0.1", "hit Ball Switch", "apart Ball Switch");
        Assert.False(Play.Find<BoxCollider2D>("SwitchDoor").enabled);
        // Once 4.2 seconds pass the switch runs out, and the door's collider and renderer are both
        // back on.
        Play.Input("wait 4.2");
        Assert.True(Play.Find<BoxCollider2D>("SwitchDoor").enabled);
        Assert.True(Play.Find<MeshRenderer>("SwitchDoor").enabled);
    }

    [Fact]
    public void APortalSendsTheBallToItsOtherEndOnceActive()
    {
        Play.FreshSave();
        Play.Scene("level_1_4");
        // Half a second in, the portal is not yet active, so the ball stays at x 0 (checked to
        // three decimals).
        Play.Input("wait 0.5", "hit Ball Portal1", "wait 0.1");
        Assert.Equal(0, GameObject.Find("Ball").transform.position.x, 3);
        // Three seconds later the same hit moves the ball to the portal's other end at x 6.
        Play.Input("apart Ball Portal1", "wait 3", "hit Ball Portal1", "wait 0.1");
        Assert.Equal(6, GameObject.Find("Ball").transform.position.x, 3);
    }

    [Fact]
    public void TheLaunchPadFiresABallAfterItIsReleased()
    {
        Play.FreshSave();
        Play.Scene("level_3_4");
        // A drag from (0,-3) to (1,-2) sets the pad. A ball that then hits the pad leaves it
        // moving upward.
        Play.Input("wait 0.1", "down 0 -3", "move 1 -2", "up 1 -2", "hit Ball LaunchPad", "wait 0.02");
        Assert.True(Play.Find<Rigidbody2D>("Ball").velocity.y > 0);
        // A tap with no drag has no drag angle and still fires.
        Play.Scene("level_3_4");
        Play.Input("wait 0.1", "down 0 -3", "up 0 -3", "hit Ball LaunchPad", "wait 0.02");
        Assert.True(Play.Find<Rigidbody2D>("Ball").velocity.y > 0);
    }
}

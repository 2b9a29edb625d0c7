/*
 * Checks the menu scenes, driven the same way. It covers the boot from pretitle through title to
 * world select, and world locking by stars and by a score on the previous world's last level. It
 * also covers dragging between worlds, the relay button, level buttons and their stars, boss and
 * challenge markers, and the challenge schedule. The rest load a save written with fewer worlds
 * and smashies and walk through the credits. Each test starts with Play.FreshSave and writes the
 * GameManager statics directly; Play.Scene then saves them and loads the scene, and waits give
 * transitions time before loadedLevelName is read.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static string Text(string name) { return Play.Find<Text>(name).text; }

    [Fact]
    public void TheBootMakesAFreshSaveAndReachesTheWorlds()
    {
        Play.FreshSave();
        // FreshSave has already written a save, so deleting it makes the boot create one from
        // nothing.
        File.Delete(Application.persistentDataPath + "/" + GameManager.savedataNEW + ".dat");
        Engine.LoadScene("pretitle");
        Play.Input("wait 0.02");
        Assert.True(File.Exists(Application.persistentDataPath + "/" + GameManager.savedataNEW + ".dat"));
        Assert.Equal("title", Application.loadedLevelName);
        // Six seconds carry the title scene on to world select.
        Play.Input("wait 6");
        Assert.Equal("worlds", Application.loadedLevelName);
        Assert.Equal("World 1", Text("WorldHeader"));
        Assert.True(GameObject.Find("StartButton").activeSelf);
    }

    [Fact]
    public void AWorldOpensWithItsStarsAndAScoreOnThePreviousWorldsLastLevel()
    {
        Play.FreshSave();
        // All 24 first-world levels at three stars give 72, above the 70 world 2 needs, yet world
        // 2 stays locked.
        for (int l = 0; l < 24; l++) GameManager.stars[0, l] = 3;
        GameManager.currentworld = 1;
        Play.Scene("worlds");
        Play.Input("wait 0.1");
        Assert.Equal("LOCKED", Text("WorldHeader"));
        Assert.Equal("NEED 70 STARS", Text("WorldName"));
        Assert.Null(GameObject.Find("StartButton"));
        Assert.True(GameObject.Find("Cactus Canyon").transform.Find("locked").gameObject.activeSelf);
        // A score on index 29, level 1-30, is the missing condition; with it world 2 opens.
        GameManager.highscores[0, 29] = 1;
        Play.Scene("worlds");
        Play.Input("wait 0.1");
        Assert.Equal("World 2", Text("WorldHeader"));
        Play.Input("click StartButton", "wait 1.1");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void ADragStopsOnTheWorldItReachesAndEscapeQuits()
    {
        Play.FreshSave();
        Play.Scene("worlds");
        // A leftward drag of 200 settles within six seconds on world index 1, world 2, which is
        // locked on a fresh save.
        Play.Input("wait 0.1", "down 0 0", "move -200 0", "up -200 0", "wait 6");
        Assert.Equal(1, GameManager.currentworld);
        Assert.Equal("NEED 70 STARS", Text("WorldName"));
        // Four more seconds leave the view where it stopped.
        Play.Input("wait 4");
        Assert.Equal(1, GameManager.currentworld);
        // Escape on the world screen quits, which the engine records in its quit flag.
        Play.Input("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheRelayButtonNeedsAStarOnTheWorldsLastLevelAndStartsAtItsFirst()
    {
        Play.FreshSave();
        Play.Scene("worlds");
        Play.Input("wait 0.1");
        // The relay button is absent until level 30 of world 1, index 29, has a star.
        Assert.Null(GameObject.Find("RelayButton"));
        GameManager.stars[0, 29] = 1;
        Play.Scene("worlds");
        Play.Input("wait 0.1", "click RelayButton", "wait 1.1");
        Assert.True(LevelManager.RELAY_MODE);
        Assert.Equal("Level_1_1", Application.loadedLevelName);
    }

    [Fact]
    public void ALockedLevelButtonDoesNothingAndAnOpenOneLoadsItsLevel()
    {
        Play.FreshSave();
        // Level index 1, button 2, is unlocked with two stars, while button 3 stays locked.
        GameManager.unlockedlevels[0, 1] = true;
        GameManager.stars[0, 1] = 2;
        Play.Scene("menu");
        Play.Input("wait 0.1");
        Assert.Equal("LOCKED", Play.Find<LevelButton>("3").text2.text);
        // The second of button 2's star images turns yellow (1, 1, 0) for its two stars.
        Assert.Equal(new Color(1, 1, 0).ToString(), Play.Find<LevelButton>("2").stars[1].color.ToString());
        // Clicking the locked button leaves the menu loaded; clicking the open one loads
        // level_1_2.
        Play.Input("click 3", "wait 0.5");
        Assert.Equal("menu", Application.loadedLevelName);
        Play.Input("click 2", "wait 0.5");
        Assert.Equal("level_1_2", Application.loadedLevelName);
        Play.Scene("menu");
        Play.Input("wait 0.1", "key Escape", "wait 0.1");
        Assert.Equal("worlds", Application.loadedLevelName);
    }

    [Fact]
    public void TheThirdWorldHasABossLevelAndChallengesShowOnceSteveIsUnlocked()
    {
        Play.FreshSave();
        // World index 2 is world 3, and its button 31 is the locked boss level.
        GameManager.currentworld = 2;
        GameManager.unlockedsmashies[7] = true;
        GameManager.unlockedsmashies[2] = true;
        GameManager.activeChallenges[2] = 2;
        Play.Scene("menu");
        Play.Input("wait 0.1");
        Assert.True(Play.Find<LevelButton>("31").locked);
        // Puffy has done two challenges; the third is 3-2.
        Assert.NotNull(GameObject.Find("2").transform.Find("Smashy02(Clone)"));
        Assert.Null(GameObject.Find("3").transform.Find("Smashy02(Clone)"));
    }

    [Fact]
    public void ChallengesComeOneAtATimeForEachUnlockedSmashy()
    {
        Play.FreshSave();
        GameManager.unlockedsmashies[12] = true;
        // Rebuilds currentChallenges, a [world, level] table, from the unlocked smashies and each
        // smashy's activeChallenges count.
        GameManager.configureChallenges();
        // Dunkey's challenges are 1-10 and 1-21 in world 1: only the first is open.
        Assert.True(GameManager.currentChallenges[0, 9]);
        Assert.False(GameManager.currentChallenges[0, 20]);
        Assert.False(GameManager.currentChallenges[0, 13]);
        GameManager.activeChallenges[12] = 1;
        // With one challenge counted, the open challenge moves from index 9 to index 20.
        GameManager.configureChallenges();
        Assert.False(GameManager.currentChallenges[0, 9]);
        Assert.True(GameManager.currentChallenges[0, 20]);
    }

    [Fact]
    public void LoadingAnOlderSaveWithFewerWorldsAndSmashiesKeepsItsProgress()
    {
        Play.FreshSave();
        // Builds the game's GameData save type by reflection, sized for only 3 worlds and 12
        // smashies.
        Type dataType = typeof(GameManager).Assembly.GetType("GameData");
        object data = Activator.CreateInstance(dataType);
        Action<string, object> set = (field, value) => dataType.GetField(field).SetValue(data, value);
        int worlds = 3, smashies = 12, levels = GameManager.LEVELS;
        int[,] stars = new int[worlds, levels];
        stars[2, 5] = 3;
        int[,,] smashystars = new int[smashies, worlds, levels];
        smashystars[1, 2, 5] = 3;
        bool[] unlockedsmashies = new bool[smashies];
        unlockedsmashies[0] = unlockedsmashies[1] = true;
        set("stars", stars);
        set("highscores", new int[worlds, levels]);
        set("currentlevel", new int[worlds]);
        set("unlockedworlds", new[] { true, true, true });
        set("unlockedlevels", new bool[worlds, levels]);
        set("smashystars", smashystars);
        set("watched_ad", new bool[worlds, levels]);
        set("unlockedsmashies", unlockedsmashies);
        set("boughtsmashies", new bool[smashies]);
        set("tutorials", new bool[smashies]);
        set("smashyhearts", new int[smashies]);
        set("smashyMAXhearts", new int[smashies]);
        set("smashylove", new int[smashies]);
        set("activeChallenges", new int[smashies]);
        set("settings", new bool[5]);
        set("achievements", new int[50]);
        set("coins", 120);
#pragma warning disable SYSLIB0011
        // Written with BinaryFormatter to the same path GameManager reads, replacing the fresh
        // save.
        using (FileStream file = File.Create(Application.persistentDataPath + "/" + GameManager.savedataNEW + ".dat"))
            new BinaryFormatter().Serialize(file, data);
#pragma warning restore SYSLIB0011
        // Load succeeds, grows the world and smashy arrays to the current sizes, keeps the old
        // stars and coins, and sets update.
        Assert.True(GameManager.Load());
        Assert.Equal(GameManager.WORLDS, GameManager.unlockedworlds.Length);
        Assert.Equal(GameManager.smashies.Length, GameManager.unlockedsmashies.Length);
        Assert.Equal(3, GameManager.stars[2, 5]);
        Assert.Equal(120, GameManager.coins);
        Assert.True(GameManager.update);
        // Bomby's stars become love, and love hearts.
        Assert.Equal(3, GameManager.smashylove[1]);
        Assert.Equal(3, GameManager.smashyMAXhearts[1]);
        // Index 12 had no slot in the 12-smashy save, yet it reads 3 hearts after loading.
        Assert.Equal(3, GameManager.smashyhearts[12]);
    }

    [Fact]
    public void TheCreditsListTheSmashiesAndGoBackToTheWorlds()
    {
        Play.FreshSave();
        Play.Scene("credits");
        Play.Input("wait 3");
        Assert.Equal("CREDITS", Text("CreditsTitle"));
        // There is one Text per smashy, plus two more, CreditsTitle among them.
        Assert.Equal(GameManager.smashies.Length, UnityEngine.Object.FindObjectsOfType<Text>().Length - 2);
        Play.Input("click Back", "wait 0.1");
        Assert.Equal("worlds", Application.loadedLevelName);
    }
}

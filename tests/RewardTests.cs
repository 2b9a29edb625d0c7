/*
 * Tests that drive game scenes through the Play helper and check rewards: pachinko unlocks, store
 * purchases, achievements and coin limits. Each test starts from Play.FreshSave, changes static
 * GameManager state, and then feeds scripted input. Calling GameManager.Load afterwards re-reads
 * the save, so a passing assertion proves the value was stored and not just held in memory.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests
{
    static string Text(string name) { return Play.Find<Text>(name).text; }

    /// <summary>
    /// Coins and the unlocked flag for index 1 are set after FreshSave and before the scene loads,
    /// so the scene starts with them. The 2.1 second wait comes before clicking Close.
    /// </summary>
    static void Pachinko(int coins)
    {
        Play.FreshSave();
        GameManager.coins = coins;
        GameManager.unlockedsmashies[1] = true;
        Play.Scene("pachinko");
        Play.Input("wait 2.1", "click Close");
    }

    [Fact]
    public void ABallInTheSmashyPocketUnlocksThatSmashyAndSavesIt()
    {
        Pachinko(100);
        int choice = GameManager.pachinkoSmashy;
        // A drag from (0,3) to (1,3) drops one ball at 50 coins, so 100 becomes 50.
        Play.Input("down 0 3", "move 1 3", "up 1 3", "wait 0.1");
        Assert.Equal(50, GameManager.coins);
        Play.Input("hit PachinkoBall(Clone) Smashy", "wait 0.1");
        Assert.Equal("You unlocked " + GameManager.smashies[choice] + "!!!", Text("Flavor"));
        GameManager.Load();
        Assert.True(GameManager.unlockedsmashies[choice]);
        Assert.Equal(0, GameManager.pachinkoSmashy);
        // With the smashy won, a touch drops no more balls.
        Play.Input("down 0 3", "up 0 3");
        Assert.Equal(50, GameManager.coins);
        Play.Input("click Back", "wait 0.1");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void ABallBelowTheBoardIsAMissAndBelowFiftyCoinsDroppingStops()
    {
        Pachinko(60);
        // One drop takes 60 to 10, which is below the 50 a ball costs, so the out-of-coins window
        // shows.
        Play.Input("down 0 3", "up 0 3");
        Assert.Equal("OUT OF COINS", Text("WindowText"));
        Play.Input("wait 2");
        Assert.Contains("flash", Play.Find<Animator>("Back").triggers);
        // The miss added nothing, so the count stays where setup left it.
        Assert.Equal(2, GameManager.totalSmashies());
        // With 10 coins a second touch drops nothing: coins stay 10 and only the first ball
        // exists.
        Play.Input("down 0 3", "up 0 3");
        Assert.Equal(10, GameManager.coins);
        Assert.Single(Object.FindObjectsOfType<PachinkoBall>());
    }

    [Fact]
    public void PachinkoOffersOnlyLockedSmashiesButNeverSteveGreedyOrDunkeyAndKeepsItsPick()
    {
        Play.FreshSave();
        // Every smashy is unlocked except indices 7, 9, 10 and 12; the test expects the pick to be
        // 10.
        for (int i = 0; i < GameManager.smashies.Length; i++) GameManager.unlockedsmashies[i] = i != 7 && i != 9 && i != 12 && i != 10;
        Play.Scene("pachinko");
        Play.Input("wait 0.02");
        Assert.Equal(10, GameManager.pachinkoSmashy);
        GameManager.unlockedsmashies[10] = false;
        GameManager.unlockedsmashies[4] = false;
        // Index 4 is locked and preset as the pick, so reloading the scene must keep 4 rather than
        // choose again.
        GameManager.pachinkoSmashy = 4;
        Play.Scene("pachinko");
        Play.Input("wait 0.02");
        Assert.Equal(4, GameManager.pachinkoSmashy);
    }

    [Fact]
    public void TheStoreReadsItsGoodsAndUnpaidBillingUnlocksNothing()
    {
        Play.FreshSave();
        Play.Scene("worlds");
        Play.Input("wait 0.1", "click BuyBomby");
        Assert.Equal(12, Soomla.Store.Example.IAPManager.VirtualGoods.Count);
        // The click completed without payment, so the balance stays 0 and the reloaded save still
        // shows index 1 locked.
        Assert.Equal(0, StoreInventory.GetItemBalance("Bomby"));
        GameManager.Load();
        Assert.False(GameManager.unlockedsmashies[1]);
    }

    [Fact]
    public void APurchaseRecordedByTheTestUnlocksAndSavesThatSmashy()
    {
        Play.FreshSave();
        Play.Scene("worlds");
        Play.Input("wait 0.1");
        StoreInventory.RecordPurchase("Cacty");
        // The test expects "Cacty" to map to index 5 and saves both the unlocked and bought flags.
        Assert.Equal(5, GUIManager.newSmashy);
        GameManager.Load();
        Assert.True(GameManager.unlockedsmashies[5]);
        Assert.True(GameManager.boughtsmashies[5]);
    }

    [Fact]
    public void AnAchievementCountsUpCompletesAndIsRedeemedForItsCoins()
    {
        Play.FreshSave();
        Play.Scene("level_1_4");
        Play.Input("wait 0.1");
        GameplayManager.instance.score = 900;
        GameplayManager.instance.trampolinesLeft = 0;
        LevelManager.instance.EndLevel();
        Play.Input("wait 12");
        // No trampoline left: "Clutch Victory", worth 50.
        Assert.Equal("Clutch Victory", Text("CheevoName"));
        int coins = GameManager.coins;
        Play.Input("click CheevoBar(Clone)");
        Assert.Equal(coins + 50, GameManager.coins);
        GameManager.Load();
        // A redeemed achievement is stored as -1, and the 50-coin gain survives the reload.
        Assert.Equal(-1, GameManager.achievements[3]);
        Assert.Equal(coins + 50, GameManager.coins);
    }

    [Fact]
    public void CoinsStayBetweenZeroAndNineHundredNinetyNine()
    {
        Play.FreshSave();
        // Coins clamp to the range 0 to 999: 2000 gives 999, -5000 gives 0, and subtractCoin at 0
        // stays 0.
        GameManager.addCoins(2000);
        Assert.Equal(999, GameManager.coins);
        GameManager.addCoins(-5000);
        Assert.Equal(0, GameManager.coins);
        GameManager.subtractCoin();
        Assert.Equal(0, GameManager.coins);
    }
}

/*
 * Tracks achievement progress with a static catalogue of Cheevo entries, keyed by the same index
 * used for their counts in GameManager.achievements. Begin builds the catalogue once and then
 * calls Initialize. Initialize sorts each entry by its stored count into an in-progress list or a
 * completed stack, and leaves out any entry whose count is -1 because it was already redeemed.
 * Gameplay code raises counts through addToAchievement and addToAchievementGroup, but the two
 * collections only change when Initialize runs again. showAchievement peeks at the top completed
 * entry; redeemAchievement pops it, marks it -1, pays its value and saves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Achievements : MonoBehaviour {
    
    /// <summary>
    /// Keys are not contiguous (1, 13, 17 and 21 are absent), so code must look entries up by key
    /// rather than by position.
    /// </summary>
    public static Dictionary<int, Cheevo> achievements;

    public static List<Cheevo> inProgressAchievements;

    public static Stack<Cheevo> completeAchievements;
    
	public Achievements () {

	}
    
    public static void Begin() {
        // The null check lets Begin do its work only once per run; later calls do nothing, so
        // re-sorting after progress changes needs a direct call to Initialize.
        if(inProgressAchievements == null) {
            print("Begin!");
            achievements = new Dictionary<int, Cheevo>();
                        
            inProgressAchievements = new List<Cheevo>();
            completeAchievements = new Stack<Cheevo>();

            // List has to run before Initialize, because Initialize walks the catalogue that List
            // fills.
            List();
    	    Initialize();
        }
    }
	
    private static void List() {
        achievements.Add(0, new Cheevo(0, "Building Blocks",    "Complete the tutorial",                      50, 1));
        achievements.Add(2, new Cheevo(2, "Ace",                "Win without dropping the combo",             50, 1));
        achievements.Add(3, new Cheevo(3, "Clutch Victory",     "Win on your last trampoline",                50, 1));
        achievements.Add(4, new Cheevo(4, "Super Smash, Bro",   "Hit 20 bricks on one bounce",                50, 1));
        achievements.Add(5, new Cheevo(5, "Blazin'",            "Break 420 bricks with Flamey",               50, 420));
        achievements.Add(6, new Cheevo(6, 2, "Brick Squad!",    "Break 1017 bricks",                          50, 1017));
        achievements.Add(7, new Cheevo(7, 1, "Star Gazer",      "Earn 25 stars",                              50, 25));
        achievements.Add(8, new Cheevo(8, 1, "Star Student",    "Earn 50 stars",                              75, 50));
        achievements.Add(9, new Cheevo(9, 1, "Star Citizen",    "Earn 100 stars",                             100, 100));
        achievements.Add(10, new Cheevo(10, 1, "Star Warrior",  "Earn 200 stars",                             150, 200));
        achievements.Add(11, new Cheevo(11, 1, "Star Lord",     "Earn 270 stars",                             200, 270));
        achievements.Add(12, new Cheevo(12, "Free-To-Play",     "Watch 25 Ads",                               100, 25));

        achievements.Add(14, new Cheevo(14, "ASOIAF",           "Get 30000 pts on 2-21 with Flamey",          50, 1));
        achievements.Add(15, new Cheevo(15, "Nothing But Net",  "Beat 1-13 with Spidey in one trampoline",    50, 1));
        achievements.Add(16, new Cheevo(16, "Drive By",         "Get 20000 pts on 1-8 with Shotty",           50, 1));
        achievements.Add(18, new Cheevo(18, "Efficient",        "Break 8 bricks with one Cacty blast",        50, 1));
        achievements.Add(19, new Cheevo(19, "China Shop",       "Beat 2-5 with Bully without charging",       50, 1));
        achievements.Add(20, new Cheevo(20, "Can't make Omelets", "Beat 1-25 with Bunny without losing an egg", 50, 1));
        achievements.Add(22, new Cheevo(22, "Catch 'em All",    "Break 20 trampolines against cinderblocks",  50, 20));

        achievements.Add(23, new Cheevo(23, "Hoarder",          "Have 500 coins in the bank",                 50, 1));
        achievements.Add(24, new Cheevo(24, "Spare Change",     "Leave 50 coins behind",                      50, 50));
        achievements.Add(25, new Cheevo(25, "Love Tap",         "Clip the wing",                              25, 1));

        achievements.Add(26, new Cheevo(26, 2, "Bricksbane",    "Break 5000 bricks",                          100, 5000));
        achievements.Add(27, new Cheevo(27, "Completionist",    "Beat 3-31 with every Smashy",                500, 11));
    }

    /// <summary>
    /// Clears both collections before rebuilding them, so it can be called any number of times
    /// without creating duplicates. For example, a stored count of 30 against a requirement of 25
    /// goes on the completed stack, a count of 10 stays in progress, and -1 is skipped.
    /// </summary>
    public static void Initialize() {
        inProgressAchievements.Clear();
        completeAchievements.Clear();
        foreach(Cheevo c in achievements.Values) {
            // GameManager.achievements must have an element at every catalogue key, up to index
            // 27.
            int num = GameManager.achievements[c.index];

            // A count of -1 marks a redeemed entry, which keeps it out of both collections so it
            // is never shown or paid again.
            if(num == -1) {
                continue;
            }else if(num < c.requirement) {
                inProgressAchievements.Add(c);
            } else if(num >= c.requirement) {
                // Because this is a stack, the entry pushed last in dictionary enumeration order
                // is the first one shown and redeemed.
                completeAchievements.Push(c);
            }
        }
    }

    public static void checkCoinAchievement() {
        // A redeemed count of -1 fails the first test, which stops further progress. While it is
        // not redeemed, each call made with at least 500 coins adds 1 again.
        if(GameManager.achievements[23] >= 0 && GameManager.coins >= 500) {
            addToAchievement(23, 1);
        }
    }

    public static void addToAchievement(int index, int count) {  
        // Progress is added only when the entry is not redeemed and at least one entry is still in
        // progress. The index must also exist in the catalogue, because the log line reads it
        // through the dictionary indexer.
        if(GameManager.achievements[index] != -1 && inProgressAchievements.Count > 0) {
                    GameManager.achievements[index] += count;

                    print("Achievement " + achievements[index].name + " +" + count);
        }
    }

    /// <summary>
    /// Only entries in the in-progress list as of the last Initialize are counted, so an entry that
    /// passed its requirement since then still receives counts. A group of 0 or less does nothing.
    /// </summary>
    public static void addToAchievementGroup(int group, int count) {
        if(group > 0 && inProgressAchievements.Count > 0) {
            for(int i = 0; i < inProgressAchievements.Count; i++) {
                if(inProgressAchievements[i].group == group) {
                    GameManager.achievements[inProgressAchievements[i].index] += count;

                    print("Achievement " + inProgressAchievements[i].name + " +" + count);
                }
            }
        }
    }

    /// <summary>
    /// Returns the next completed entry without removing it, or null when none are waiting.
    /// </summary>
    public static Cheevo showAchievement() {
        if(completeAchievements.Count > 0) {
            return completeAchievements.Peek();
        }

        return null;
    }

    public static void redeemAchievement() {
        if(completeAchievements.Count > 0) {
            Cheevo c = completeAchievements.Pop();
            // Setting -1 before the save keeps this entry out of both collections the next time
            // Initialize runs.
            GameManager.achievements[c.index] = -1;
            if(GUIManager.instance != null) {
                GUIManager.instance.addCoin(c.value);
                // Entry 11 also switches the GUI to the world view with currentworld set to 3.
                // This step and the coin payout need a GUIManager instance, but the -1 mark and
                // Save happen either way.
                if(c.index == 11) {
                    GUIManager.instance.toWorld();
                    GameManager.currentworld = 3;
                }
            }
            GameManager.Save();
        }
    }
}

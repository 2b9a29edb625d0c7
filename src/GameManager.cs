/*
 * Keeps the game's progress in static fields and moves it to and from one binary file under
 * Application.persistentDataPath. Save copies the statics into a GameData object and serializes
 * it. Load deserializes it back, growing arrays when the file holds fewer worlds or smashies.
 * Clear writes a default file and then loads it. Smashy-indexed arrays have one entry per name in
 * smashies, and world/level arrays are WORLDS by LEVELS. Callers such as Blizzard run Load first
 * so the remaining helpers, which count or adjust this shared state, see saved values rather than
 * the initializers'.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Snapshot that Save fills and Load reads; each field mirrors the GameManager static of the same
/// name, and Load null-checks several arrays and substitutes fresh ones.
/// </summary>
[Serializable]
class GameData {
	
	public int[,] stars;
	public int[,] highscores;

	public int currentworld = 0;
	public int[] currentlevel;
	public int coins;
	public int pachinkoSmashy;
	public int coinsSpentOnPachinko;
	public int currentSmashy;
	public bool viewed_cutscene;

	public bool[] unlockedworlds;
	public bool[,] unlockedlevels;
	
	public int adAccumulator;
	
	public bool[] boughtsmashies;
	public bool[] unlockedsmashies;
	public bool[] tutorials;
	
	public int[,,] smashystars;
	public int[] smashyhearts;
	public int[] smashyMAXhearts;
	public int[] smashylove;
	
	public int[] activeChallenges;
	
	public bool[,] watched_ad;
	public int last_ad;
	public DateTime revive_timer;
	public bool[] FLAGS;
	
	public bool[] settings;
	public int[] achievements;
}

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// File name, without folder or .dat extension, that Save, Load and Clear all build their path
	/// from.
	/// </summary>
	public static string savedataNEW = "playerInfo_15";
    public static string savedata = "playerInfo";

    public static int lives = 3;

    /// <summary>
    /// Sizes for world/level arrays; Load compares WORLDS with the saved world count to decide
    /// whether arrays must grow.
    /// </summary>
    public static int LEVELS = 31;
    public static int WORLDS = 4;
    public static int[] UNLOCKSTARS = {0, 70, 150, 999};
    
    public static int [,] stars = new int [WORLDS, LEVELS];
    static public int[,] highscores = new int[WORLDS, LEVELS];
    
    public static bool[,] watched_ad = new bool[WORLDS, LEVELS];
    public static int last_ad = 0;
    public static int[] achievements = new int[50];
    public static bool loaded;
    public static bool update;
    public static DateTime revive_timer;
    public static int pachinkoSmashy;
    public static bool viewed_cutscene;
    public static int adAccumulator;
    public static float recentAd;
    public static bool[] relaySmashies;
    public static bool fucked;


    public static bool[] settings = new bool[5];
    
    public static int currentworld = 0;
    public static int[] currentlevel = new int[WORLDS];
    public static int coins = 0;

    public static bool[] unlockedworlds = new bool[WORLDS];
    public static bool[,] unlockedlevels = new bool[WORLDS, LEVELS];
    
    public static int currentSmashy = 0;
    /// <summary>
    /// Smashy indices everywhere follow this order, and its length sets the size of every
    /// smashy-indexed array.
    /// </summary>
    public static string[] smashies = {"Flamey", "Bomby", "Puffy", "Shotty", "Zip Zappy", "Cacty", "Spidey", "Steve", "Bunny", "Greedy", "Spooky", "Bully", "Dunkey"};
    public static bool[] tutorials = new bool[smashies.Length];
    
    public static bool[] FLAGS = new bool[20];

    public static bool[] boughtsmashies = new bool[smashies.Length];
    
    public static bool[] unlockedsmashies = new bool[smashies.Length];
    /// <summary>
    /// reversesort and smashysort are inverse permutations of smashy indices: smashysort[4] is 9
    /// and reversesort[9] is 4, while 0 to 3 and 12 map to themselves.
    /// </summary>
    public static int[] reversesort = {0, 1, 2, 3, 8, 10, 5, 11, 6, 4, 9, 7, 12};
    public static int[] smashysort = {0, 1, 2, 3, 9, 6, 8, 11, 4, 10, 5, 7, 12};
    public static int[,,] smashystars = new int[smashies.Length, WORLDS, LEVELS];
        
    public static int[] smashyhearts = new int[smashies.Length];
    public static int[] smashyMAXhearts = new int[smashies.Length];
    public static int[] smashylove = new int[smashies.Length];
    
    /// <summary>
    /// Each entry is the smashy index for that world and slot, or -1 for no challenge;
    /// configureChallenges turns this table into currentChallenges.
    /// </summary>
    public static int[,] CHALLENGES = new int[4,30] { //challenge index LEVEL-SMASHY
        {-1,-1,-1,-1,-1,-1, -1,-1,0,12,  -1,8,-1,2,5,     10,1,0,6,10,    12,5,5,3,11,   8,0,1,3,4},  //World 1
        {9,12,1,-1,-1,11, -1,4,12,-1,    2,-1,8,-1,-1,    4,-1,4,6,8,     10,4,6,3,3,    11,1,9,-1,1},//World 2
        {-1,2,-1,9,-1,-1, 9,10,6,8,      12,11,-1,2,-1,   -1,6,-1,-1,10,  -1,9,2,0,3,      11,5,-1,5,0},//World 3
        {-1,-1,-1,-1,-1,-1, -1,-1,-1,-1,      -1,-1,-1,-1,-1,   -1,-1,-1,-1,-1, -1,-1,-1,-1,-1, -1,-1,-1,-1,-1},//World 4
    };
        
    /// <summary>
    /// Per smashy, which occurrence of that smashy in CHALLENGES, counted from 0, is the current
    /// one.
    /// </summary>
    public static int[] activeChallenges = new int[smashies.Length];
    
    /// <summary>
    /// Same shape as CHALLENGES; true marks a slot whose challenge is currently open.
    /// </summary>
    public static bool[,] currentChallenges = new bool[CHALLENGES.GetLength(0), CHALLENGES.GetLength(1)];
    public static int coinsSpentOnPachinko;
    public static int[] relaystars = new int[WORLDS];
    public static bool relayMode = false;

    /// <summary>
    /// Puts references to the static arrays into a new GameData, so the file holds their contents
    /// at the moment of Serialize; File.Create overwrites any earlier save.
    /// </summary>
    public static void Save(){
            print("save!");
		    BinaryFormatter bf = new BinaryFormatter ();
		    FileStream file = File.Create (Application.persistentDataPath + "/" + savedataNEW + ".dat");
		    GameData data = new GameData();
            
            data.stars = stars;
            data.currentworld = currentworld;
            data.currentlevel = currentlevel;
            data.highscores = highscores;
            data.coins = coins;
            data.pachinkoSmashy = pachinkoSmashy;
            
            data.tutorials = tutorials;
            data.currentSmashy = currentSmashy;
            
            data.unlockedsmashies = unlockedsmashies;
            data.unlockedworlds = unlockedworlds;
            data.unlockedlevels = unlockedlevels;
            data.boughtsmashies = boughtsmashies;
            data.smashystars = smashystars;
            
            data.smashyhearts = smashyhearts;
            data.smashyMAXhearts = smashyMAXhearts;
            data.smashylove = smashylove;
            data.FLAGS = FLAGS;
            
            data.watched_ad = watched_ad;
            data.last_ad = last_ad;
            data.revive_timer = revive_timer;
            data.settings = settings;
            data.adAccumulator = adAccumulator;
            data.achievements = achievements;
            	
            data.activeChallenges = activeChallenges;
			
            data.viewed_cutscene = viewed_cutscene;
            
            data.coinsSpentOnPachinko = coinsSpentOnPachinko;
            bf.Serialize (file, data);
            file.Close ();
	}

    /// <summary>
    /// Unlocks the smashies, all worlds and the levels of the first three worlds, gives three stars
    /// to every such level except world 0 level 0, sets each highscore to 1, then records
    /// achievement progress and saves.
    /// </summary>
    public static void unlockAll(){
        print ("unlock all!");
        // The bound stops one short, so the last smashy (index 12) keeps its lock state and
        // hearts.
        for (int i = 0; i < unlockedsmashies.Length-1; i++) {
            unlockedsmashies[i] = true;
            smashyhearts[i] = 6;
            smashyMAXhearts[i] = 6;
        }
        
        for (int i = 0; i < unlockedworlds.Length; i++) {
            unlockedworlds[i] = true;
        }

        
        // Only worlds 0 to 2 are filled; world 3 keeps its levels, stars and highscores.
        for (int i = 0; i < 3; i++){
            for (int j = 0; j < LEVELS; j++){
                unlockedlevels[i, j] = true;
                if (i != 0 || j != 0){
                    stars[i,j] = 3;
                }
                highscores[i,j] = 1;
            }
        }
        Achievements.addToAchievementGroup(1, 267);
        Save();
    }

    /// <summary>
    /// Works on a copy of activeChallenges so the stored counters stay unchanged. Scanning
    /// CHALLENGES row by row, each slot naming an unlocked smashy decrements that smashy's counter,
    /// and the slot seen while the counter is exactly 0 becomes current. Example: smashy 12 sits in
    /// world 0 at slots 9 and 20; with activeChallenges[12] = 1, slot 9 sees 1 and slot 20 sees 0,
    /// so only [0,20] is marked. A counter at or past the occurrence count marks nothing.
    /// </summary>
    public static void configureChallenges(){
        int[] challengesCopy = new int[smashies.Length];
        // Old marks are cleared first so only the slots chosen in this pass stay true.
        System.Array.Clear(currentChallenges, 0, currentChallenges.Length);
        
        System.Array.Copy(activeChallenges, challengesCopy, challengesCopy.Length);
        for (int i = 0; i < CHALLENGES.GetLength(0); i++){
            for (int j = 0; j < CHALLENGES.GetLength(1); j++){
                if (CHALLENGES[i, j] != -1 && unlockedsmashies[CHALLENGES[i,j]]){
                    
                    if (challengesCopy[CHALLENGES[i,j]] == 0){
                        currentChallenges[i,j] = true;
                        
                    }
                    challengesCopy[CHALLENGES[i,j]]--;
                }
            }
        }
    }
	/// <summary>
	/// Indices 7 and 9 are ignored; every other smashy must be unlocked for true.
	/// </summary>
	public static bool areAllSmashiesUnlocked(){
	    for (int i = 0; i < unlockedsmashies.Length; i++){
	        if (i != 7 && i != 9 && unlockedsmashies[i] == false) return false;
	    }
	    return true;
	}
	
	/// <summary>
	/// Also leaves out index 12, so the count tops out at 10 of the 13 smashies.
	/// </summary>
	public static int howManySmashiesUnlocked(){
	    int num = 0;
	    for (int i = 0; i < unlockedsmashies.Length; i++){
	        if (i != 7 && i != 9 && i != 12 && unlockedsmashies[i]) num++;
	    }
	    return num;
	}

	public static int levelsSinceAd(){
	    return last_ad;
	}

    /// <summary>
    /// currentlevel holds one level per world, so the current world's entry picks the level.
    /// </summary>
    public static int getSmashyStars(){
        return smashystars[currentSmashy, currentworld, currentlevel[currentworld]];
    }
    
    /// <summary>
    /// The denominator is the full row length (LEVELS, 31), so 31 watched levels give 1.0 and none
    /// give 0.
    /// </summary>
    public static float adPressedPct(int world){
        float num = 0;
        float den = 0;
        for (int j = 0; j < watched_ad.GetLength(1); j++){
            if (watched_ad[world, j]){
                num++;
            }
            den++;
        }
        
        return num/den;
    }
    
    /// <summary>
    /// With no save file it calls Clear, which writes defaults and re-enters Load, then returns
    /// false. Otherwise it deserializes GameData and moves it into the statics in three stages,
    /// world/level data, smashy data, then scalars and settings, before starting Achievements.
    /// </summary>
    public static bool Load(){
	    if (File.Exists (Application.persistentDataPath + "/" + savedataNEW + ".dat")) {
	    print ("load!");
	    BinaryFormatter bf = new BinaryFormatter ();
	    GameData data;
	    using (FileStream file = File.Open (Application.persistentDataPath + "/" + savedataNEW + ".dat", FileMode.Open))
	        data = (GameData)bf.Deserialize(file);
        
	    // bigChange marks a file with fewer worlds than WORLDS, smashyChange one with fewer
	    // smashies; either one sets update.
	    bool bigChange = false;
	    bool smashyChange = false;
        loaded = true;
        // Fewer saved worlds: full-size arrays are made and only the saved worlds copied in, so
        // each saved row needs at least LEVELS entries; added worlds start zeroed or false.
        if (WORLDS > data.unlockedworlds.Length) {
            
            stars = new int[WORLDS, LEVELS];
            for (int i = 0; i < data.unlockedworlds.Length; i++){
                for (int j = 0; j < LEVELS; j++){
                    stars[i,j] = data.stars[i,j];
                }
            }
            
            unlockedworlds = new bool[WORLDS];
            for (int i = 0; i < data.unlockedworlds.Length; i++){
                unlockedworlds[i] = data.unlockedworlds[i];
            }
            unlockedlevels = new bool[WORLDS, LEVELS];
            for (int i = 0; i < data.unlockedworlds.Length; i++){
                for (int j = 0; j < LEVELS; j++){
                    unlockedlevels[i,j] = data.unlockedlevels[i, j];
                }
            }
            smashystars = new int[smashies.Length, WORLDS, LEVELS];
            for (int a = 0; a < data.unlockedsmashies.Length; a++){
                for (int i = 0; i < data.unlockedworlds.Length; i++){
                    for (int j = 0; j < LEVELS; j++){
                        smashystars[a, i,j] = data.smashystars[a,i,j];
                    }
                }
            }
            watched_ad = new bool[WORLDS, LEVELS];
            for (int i = 0; i < data.unlockedworlds.Length; i++){
                for (int j = 0; j < LEVELS; j++){
                    watched_ad[i,j] = data.watched_ad[i, j];
                }
            }
            
            currentlevel = new int[WORLDS];
            for (int i = 0; i < data.unlockedworlds.Length; i++){
                currentlevel[i] = data.currentlevel[i];
            }
            highscores = new int[WORLDS, LEVELS];
            for (int i = 0; i < data.unlockedworlds.Length; i++){
                for (int j = 0; j < LEVELS; j++){
                    highscores[i,j] = data.highscores[i, j];
                }
            }
        
            bigChange = true;
        }else{
            
            highscores = data.highscores;
            stars = data.stars;
            smashystars = data.smashystars;
            currentlevel = data.currentlevel;
            unlockedworlds = data.unlockedworlds;
            unlockedlevels = data.unlockedlevels;
            watched_ad = data.watched_ad;
        }
        
        // Added smashies: every smashy-indexed array is rebuilt at full size and the saved entries
        // copied, so new smashies start locked, unbought, with no love and no tutorial seen.
        if (smashies.Length > data.unlockedsmashies.Length){
            unlockedsmashies = new bool[smashies.Length];
            activeChallenges = new int[smashies.Length];
            smashyhearts = new int[smashies.Length];
            smashyMAXhearts = new int[smashies.Length];
            smashylove = new int[smashies.Length];
            tutorials = new bool[smashies.Length];
            boughtsmashies = new bool[smashies.Length];
            
            smashyChange = true;
            for (int i = 0; i < data.unlockedsmashies.Length; i++){
                unlockedsmashies[i] = data.unlockedsmashies[i];
                smashyhearts[i] = data.smashyhearts[i];
                smashyMAXhearts[i] = data.smashyMAXhearts[i];
                smashylove[i] = data.smashylove[i];
                activeChallenges[i] = data.activeChallenges[i];
                
                tutorials[i] = data.tutorials[i];
                boughtsmashies[i] = data.boughtsmashies[i];
            }
            
            // Every smashy, old or new, then gets at least 3 max hearts and is healed to full; a
            // saved max of 2 becomes 3 of 3.
            for (int i = 0; i < smashies.Length; i++){
                smashyMAXhearts[i] = Mathf.Max(3, smashyMAXhearts[i]);
                smashyhearts[i] = smashyMAXhearts[i];
            }
            
            // Rebuilt here because the same-world branch may have kept the saved array with its
            // smaller smashy dimension.
            smashystars = new int[smashies.Length, WORLDS, LEVELS];
            for (int a = 0; a < data.unlockedsmashies.Length; a++){
                for (int i = 0; i < data.unlockedworlds.Length; i++){
                    for (int j = 0; j < LEVELS; j++){
                        smashystars[a, i,j] = data.smashystars[a,i,j];
                    }
                }
            }
        }else{
            // Same smashy count: arrays absent from the file are replaced with fresh ones, hearts
            // and max hearts defaulting to 3 each.
            boughtsmashies = data.boughtsmashies;
            if (data.activeChallenges != null){
                activeChallenges = data.activeChallenges;
            }else{
                activeChallenges = new int[smashies.Length];
            }
            if (data.smashyhearts != null){
                smashyhearts = data.smashyhearts;
            }else{
                smashyhearts = new int[smashies.Length];
                for (int i = 0; i < smashyhearts.Length; i++){
                    smashyhearts[i] = 3;
                }
            }
            
            if (data.smashyMAXhearts != null){
                smashyMAXhearts = data.smashyMAXhearts;
            }else{
                smashyMAXhearts = new int[smashies.Length];
                for (int i = 0; i < smashyMAXhearts.Length; i++){
                    smashyMAXhearts[i] = 3;
                }
            }
            
            if (data.smashylove != null){
                smashylove = data.smashylove;
            }else{
                smashylove = new int[smashies.Length];
            }
            
            if (data.tutorials != null){
                tutorials = data.tutorials;
            }else{
                tutorials = new bool[smashies.Length];
                
            }
            
            // This branch runs only when the saved array has at least smashies.Length entries, so
            // copying that many into the existing array fits and extra saved entries are dropped.
            Array.Copy(data.unlockedsmashies, unlockedsmashies, unlockedsmashies.Length);
            if (boughtsmashies == null){
                if (data.boughtsmashies != null){ 
                    boughtsmashies = data.boughtsmashies;
                }else{
                    boughtsmashies = new bool[smashies.Length];
                }
            }
        }
        
	        // World 0 here and smashy 0 below are forced unlocked on every load, whatever the file
	        // says.
	        unlockedworlds[0] = true;
	        
	        coins = data.coins;
	        adAccumulator = data.adAccumulator;
	        currentworld = data.currentworld;
	        currentSmashy = data.currentSmashy;
            pachinkoSmashy = data.pachinkoSmashy;
            last_ad = data.last_ad;
			
			coinsSpentOnPachinko = data.coinsSpentOnPachinko;
            
	        revive_timer = data.revive_timer;
            
	        // A file without FLAGS gets a fresh all-false array of the current size.
	        if (data.FLAGS != null){
	            FLAGS = data.FLAGS;}
	        else{
	            FLAGS = new bool[FLAGS.Length];}
	            
	        viewed_cutscene = data.viewed_cutscene;
	        
	        unlockedsmashies[0] = true;
	        
	        // Repeated here because the same-count branch can load max hearts below 3.
	        for (int i = 0; i < smashies.Length; i++){
	            smashyMAXhearts[i] = Mathf.Max(3, smashyMAXhearts[i]);
	        }
	        
	        // Music and Blizzard read settings[2] to decide whether their sound plays.
	        settings = data.settings;
	        achievements = data.achievements;
	        
	        // After a world expansion, love is rebuilt for each unlocked smashy except 0 by adding
	        // its stars from every unlocked world, and max hearts become 3 plus one per 25 love.
	        // Example: saved love 10 plus 52 stars gives 62, so 3 + 62/25 = 5 hearts. The result
	        // is saved at once.
	        if (bigChange){
	            for(int i = 1; i < smashies.Length; i++){
	                if (unlockedsmashies[i]){
	                    
	                    for(int w = 0; w < WORLDS; w++){
	                        if (unlockedworlds[w]){
        	                    
        	                    for (int l = 0; l < LEVELS; l++){
        	                        
        	                        smashylove[i] += smashystars[i,w,l];
        	                        print(smashies[i] + ": " + smashystars[i,w,l] + " on " + (w+1) + "-" + (l+1));
        	                    }
	                        }
	                    }
	                    print(smashies[i] + smashylove[i]);
	                    smashyMAXhearts[i] = 3 + smashylove[i] / 25;
	                    smashyhearts[i] = smashyMAXhearts[i];
	                }
	            }
	            
	            update = true;
	            Save();
	        }
	        
	        if (smashyChange){
	            update = true;
	        }
	        
	        Achievements.Begin();
	        return true;
	    }else{
	        Clear();
	        return false;
	    }
	}
	
	/// <summary>
	/// Erases all PlayerPrefs, overwrites the save with a fresh GameData, then calls Load so the
	/// statics take these defaults: nothing unlocked in the file (Load unlocks world 0 and smashy
	/// 0), 3 hearts and 3 max hearts per smashy, settings false, true, true, true, false.
	/// </summary>
	public static void Clear(){
	    print ("cleared!");
		    BinaryFormatter bf = new BinaryFormatter ();
		    FileStream file = File.Create (Application.persistentDataPath + "/" + savedataNEW + ".dat");
		    GameData data = new GameData();

            PlayerPrefs.DeleteAll();
            
            data.stars = new int [WORLDS, LEVELS];
            data.tutorials = new bool[smashies.Length];
            data.coinsSpentOnPachinko = 0;
            data.currentworld = 0;
            data.currentlevel= new int[WORLDS];
            data.highscores = new int[WORLDS, LEVELS];
	        data.coins = 0;
	        data.currentSmashy = 0;
	        
            data.unlockedsmashies = new bool[smashies.Length];
            data.unlockedworlds = new bool[WORLDS];
            data.unlockedlevels = new bool[WORLDS, LEVELS];
            data.smashystars = new int [smashies.Length, WORLDS, LEVELS];
            
            data.smashyhearts = new int[smashies.Length];
            data.smashyMAXhearts = new int[smashies.Length];
            data.smashylove = new int[smashies.Length];
            data.boughtsmashies = new bool[smashies.Length];
            
            data.watched_ad = new bool[WORLDS, LEVELS];
            data.last_ad = 0;
            // Convert.ToDateTime of null yields DateTime.MinValue.
            data.revive_timer = Convert.ToDateTime(null);
            for (int i = 0; i < data.smashyhearts.Length; i++){
                data.smashyhearts[i] = 3;
            }
            for (int i = 0; i < data.smashyMAXhearts.Length; i++){
                data.smashyMAXhearts[i] = 3;
            }
            data.FLAGS = new bool[20];
            
            data.settings = new bool[5];
            data.settings[0] = false;
            data.settings[1] = true;
            data.settings[2] = true;
            data.pachinkoSmashy = 0;
            data.settings[3] = true;
            data.adAccumulator = 0;
            
            data.viewed_cutscene = false;
            
            data.achievements = new int[50];

            data.activeChallenges = new int[smashies.Length];
            
            bf.Serialize (file, data);
            file.Close ();
            
            Load();
        }
        
        /// <summary>
        /// Coins stay within 0 to 999; addCoin and subtractCoin leave saving to the caller, while
        /// addCoins saves every time.
        /// </summary>
        public static void addCoin() {
            coins++;
            if (coins > 999) {coins = 999;}
        }
        public static void subtractCoin() {
            coins--;
            if (coins < 0) {coins = 0;}
        }
        /// <summary>
        /// A negative x spends coins, clamped at zero: 5 + (-8) becomes 0.
        /// </summary>
        public static void addCoins(int x) {
            coins += x;
            if (coins > 999) {coins = 999;}
            if (coins < 0) {coins = 0;}
            Save ();
        }
    
    /// <summary>
    /// Heals every smashy to its max and gives each one love, locked or not.
    /// </summary>
    public static void refreshAllHearts(){
        for (int i = 0; i < smashyhearts.Length; i++){
            smashyhearts[i] = smashyMAXhearts[i];
            smashylove[i]++;
        }
    }

    /// <summary>
    /// Only the current smashy gains; hearts are not recalculated and nothing is saved here.
    /// </summary>
    public static void addLove(int love)
    {
        smashylove[currentSmashy] += love;
        print("LOVE + " + love);
    }
    
    /// <summary>
    /// Only unlocked smashies count, so this and getSmashiesDead always sum to totalSmashies.
    /// </summary>
    public static int getSmashiesAlive(){
        int alive = 0;
        for (int i = 0; i < smashies.Length; i++){
            if (smashyhearts[i] > 0 && unlockedsmashies[i]) alive++;
        }
        return alive;
    }
    
    public static int getSmashiesDead(){
        int dead = 0;
        for (int i = 0; i < smashies.Length; i++){
            if (smashyhearts[i] <= 0 && unlockedsmashies[i]) dead++;
        }
        return dead;
    }
    
    /// <summary>
    /// Counts, per world, the unbroken run of unlocked levels from level 0 within the first 30
    /// slots; levels 0 to 4 unlocked and 5 locked adds 5.
    /// </summary>
    public static int getLevelsBeat(){
        int lvl = 0;
        for (int w = 0; w < WORLDS; w++){
            for (int l = 0; l < 30; l++){
                if (unlockedlevels[w,l]) lvl++;
                else break;
            }
        }
        return lvl;
    }
    
    /// <summary>
    /// Sums stars over the first 30 level slots of every world.
    /// </summary>
    public static int totalStars(){
        int n = 0;
        for (int w = 0; w < WORLDS; w++){
            for (int l = 0; l < 30; l++){
                n += stars[w,l];
            }
        }
        
        return n;
    }
    
    public static int totalSmashies(){
        int n = 0;
        for (int s = 0; s < unlockedsmashies.Length; s++){
            if (unlockedsmashies[s]) n++;
        }
        return n;
    }
}

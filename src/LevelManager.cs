/*
 * Runs one level scene. Awake reads the world and level from the scene name, records and saves
 * them, makes sure the audio and particle managers exist, and copies settings from LevelData.
 * EndLevel handles a win: it adds brick progress, slows the balls and mutes the music, and then
 * EndLevel2 freezes the balls, straightens their cubes and shows the win UI. loseBall and
 * forceLose lead to LoseLevelUI, which records analytics, achievement progress and relay deaths,
 * then shows the lose UI and saves. The active flag is cleared by whichever ending runs first,
 * which blocks the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Anime.Easing;
using UnityEngine.Analytics;

public class LevelManager : MonoBehaviour
{
    //singletons
    public static LevelManager instance;

    //public
    [HideInInspector]
    public bool active = false;
    [HideInInspector]
    public bool start;
    [HideInInspector]
    public bool end;
    [HideInInspector]
    public int balls = 1;
    [HideInInspector]
    public int world;
    [HideInInspector]
    public int level;
    public int trampolines;
    [HideInInspector]
    public int stars = 0;


    public static bool RELAY_MODE = false;
    /// <summary>
    /// Sized from GameManager.smashies when the class loads, with one flag per smashy indexed by
    /// currentSmashy.
    /// </summary>
    public static bool[] RELAY_DEAD = new bool[GameManager.smashies.Length];

    /// <summary>
    /// These defaults are overwritten in Awake when the scene has a LevelData.
    /// </summary>
    public int twoStars = 4;
    public int oneStars;
    public int threeStars = 8;
    [HideInInspector]
    public int brickMin = 0;

    /// <summary>
    /// Awake sets this to LevelData.multiplier minus 1; for example, 2.5 becomes 1.5.
    /// </summary>
    public float brickMultiplier = 2f;

    //references
    public GameObject winlui;
    public GameObject loselui;

    public GameObject audioManager;
    public GameObject particleManager;

    void Awake()
    {
        instance = this;
        // Saved state is loaded first because the steps below read and write GameManager fields.
        GameManager.Load();


        // The scene name needs at least three '_'-separated parts, with integers in the second and
        // third; for example, "Level_2_14" gives world 2, level 14. Otherwise the indexing or
        // int.Parse throws.
        string[] sceneName = Application.loadedLevelName.Split(new char[] { '_' });
        this.world = int.Parse(sceneName[1]);
        this.level = int.Parse(sceneName[2]);

        // Stored zero-based: world 2, level 14 becomes currentworld 1 with currentlevel[1] = 13.
        GameManager.currentworld = world - 1;
        GameManager.currentlevel[GameManager.currentworld] = level - 1;
        GameManager.Save();

        if(GameObject.Find("AudioManager") == null) {
            GameObject newAudioManager = Instantiate(audioManager);
            // Renaming the clone drops Unity's "(Clone)" suffix, so the Find by this name
            // recognises it later.
            newAudioManager.name = "AudioManager";
        }

        AudioManager.comboenabled = GameManager.settings[3];

        if(GameObject.Find("ParticleManager") == null) {
            GameObject newParticleManager = Instantiate(particleManager);
            newParticleManager.name = "ParticleManager";
        }

        // Default loss cause; forceLose replaces it with "Reset", and LoseLevelUI may change it to
        // "NoTramps".
        reason = "Fall";

        // The trampoline spawner gets the level's dotted line and the ball its first trampoline launches.
        LineSpawn spawn = FindObjectOfType<LineSpawn>();
        if(spawn != null) {
            // When a LineSpawn exists, the scene must also contain an object named "dottedline".
            spawn.dottedline = GameObject.Find("dottedline").transform;
            spawn.firstball = FindObjectOfType<Ball>();
        }


        LevelData leveldata = FindObjectOfType<LevelData>();

        if(leveldata != null) {
            this.trampolines = leveldata.trampolines;
            this.threeStars = leveldata.three;
            this.twoStars = leveldata.two;
            this.brickMultiplier = leveldata.multiplier - 1f;
        }
    }

    /// <summary>
    /// Sends one analytics event with a value per smashy: 0 if locked, 1 if unlocked, and 2 for the
    /// current one, which overrides unlocked.
    /// </summary>
    public void finishLevelEitherWay()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        for(int i = 0; i < GameManager.smashies.Length; i++) {
            int choice = 0;
            if(GameManager.unlockedsmashies[i])
                choice = 1;
            if(i == GameManager.currentSmashy)
                choice = 2;
            parameters.Add(GameManager.smashies[i], choice);
        }
        Analytics.CustomEvent("SmashyChoice", parameters);
    }

    public void EndLevel()
    {
        if(active) {
            // On a win, bricks count toward group 2 and, for smashy 0, toward entry 5; LoseLevelUI
            // adds to entry 6 directly instead.
            Achievements.addToAchievementGroup(2, GameplayManager.instance.bricksDestroyed);
            if(GameManager.currentSmashy == 0) {
                Achievements.addToAchievement(5, GameplayManager.instance.bricksDestroyed);
            }

            active = false;
            end = true;

            Ball[] realballs = FindObjectsOfType<Ball>();

            for(int i = 0; i < realballs.Length; i++) {
                Rigidbody2D realrigid = realballs[i].GetComponent<Rigidbody2D>();
                if(realrigid != null) {
                    // Cuts each ball's velocity to 40% for the slow-motion finish.
                    realrigid.velocity = realrigid.velocity * .4f;
                }
                if(realballs[i] is DunkeyBall) {
                    ((DunkeyBall)realballs[i]).playGotcha();
                }
            }

            AudioManager.instance.playSoundNoPitch(24);


            if(Music.instance != null) {
                Music.instance.setVolume(0);
                if(GameManager.settings[2]) {
                    // Music comes back only when setting 2 is on; otherwise it stays at volume 0.
                    StartCoroutine(sideChain());
                }
            }

            StartCoroutine(EndLevel2(realballs));
        }
    }

    /// <summary>
    /// Waits 0.5 s, then raises the music volume linearly from 0 to 1 over about one second.
    /// </summary>
    private IEnumerator sideChain()
    {
        yield return new WaitForSeconds(.5f);
        float time = 0;

        while(time < 1) {
            time += Time.deltaTime;
            Music.instance.setVolume(time);
            yield return null;
        }

        Music.instance.setVolume(1);
    }

    private IEnumerator EndLevel2(Ball[] realballs)
    {
        // WaitForSeconds uses scaled time, so at a scale of 0.2 this 0.3 s wait lasts about 1.5
        // real seconds.
        Time.timeScale = 0.2f;
        yield return new WaitForSeconds(0.3f);

        for(int i = 0; i < realballs.Length; i++) {
            // An entry can become null if its ball is destroyed during the wait.
            if(realballs[i] != null) {
                Rigidbody2D rigid = realballs[i].GetComponent<Rigidbody2D>();
                if(rigid != null) {
                    rigid.isKinematic = true;
                }
            }
        }
        Time.timeScale = 1f;
        for(int i = 0; i < realballs.Length; i++) {
            if(realballs[i] != null) {
                realballs[i].aim = false;
                realballs[i].cube.isKinematic = true;
                float lerp = 0;
                Vector3 start = realballs[i].transform.position;
                Quaternion startR = realballs[i].cube.transform.rotation;
                // Balls are straightened one after another. Each takes about 0.1 s, and because
                // lerp stays below 1, the factor 0.8 brings the cube at most about 80% of the way
                // to upright.
                while(lerp < 1) {
                    realballs[i].cube.transform.rotation = Quaternion.Lerp(startR, Quaternion.identity, lerp * .8f);
                    lerp += Time.deltaTime * 10;
                    yield return null;
                }
            }
        }


        GUIManager.instance.killPointQueue();

        // Invoke finds WinLevelUI by name and calls it 0.2 s later.
        Invoke("WinLevelUI", .2f);
    }

    public void loseBall()
    {
        balls--;
        // The lose UI appears only when the ball count reaches zero; balls starts at 1.
        if(balls <= 0) {
            Trampoline[] tramps = GameObject.FindObjectsOfType<Trampoline>();
            foreach(Trampoline t in tramps) {
                t.publicKill();
            }
            LoseLevelUI();
        }
    }

    public void forceLose()
    {
        Trampoline[] tramps = GameObject.FindObjectsOfType<Trampoline>();
        foreach(Trampoline t in tramps) {
            t.publicKill();
        }
        // "Reset" marks a loss the player forced, and it stops LoseLevelUI from changing the cause
        // to "NoTramps".
        reason = "Reset";
        LoseLevelUI();
    }

    private void WinLevelUI()
    {
        finishLevelEitherWay();
        GameplayManager.instance.multiplierText.enabled = false;

        active = false;

        GameObject newWLUI = Instantiate(winlui);
        // The win UI prefab must have a "Canvas" child holding a "Main" child with an Animator.
        Animator f = newWLUI.transform.FindChild("Canvas").FindChild("Main").GetComponent<Animator>();
        f.SetTrigger("endlevel");
    }

    private string reason;
    private void LoseLevelUI()
    {
        if(active) {
            finishLevelEitherWay();

            Achievements.addToAchievement(6, GameplayManager.instance.bricksDestroyed);
            if(GameManager.currentSmashy == 0) {
                Achievements.addToAchievement(5, GameplayManager.instance.bricksDestroyed);
            }
            GameplayManager.instance.multiplierText.enabled = false;

            active = false;

            // tries goes up only when the current level is unlocked and has fewer than one star.
            if(GameManager.unlockedlevels[GameManager.currentworld, GameManager.currentlevel[GameManager.currentworld]] && GameManager.stars[GameManager.currentworld, GameManager.currentlevel[GameManager.currentworld]] < 1) {
                EndLevelUI.tries++;
                print("tried");
            }

            if(!reason.Equals("Reset") && GameplayManager.instance.trampolinesLeft <= 0) {
                reason = "NoTramps";
            }

            // Zero-pads the level to two digits: currentlevel 4 in world index 1 gives "Lv 2_05".
            string lvl = string.Empty + (GameManager.currentlevel[GameManager.currentworld] + 1);
            if(GameManager.currentlevel[GameManager.currentworld] + 1 < 10)
                lvl = "0" + lvl;

            string levelfailed = "LvlLoss";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("DeathCause", reason);
            parameters.Add("Level", "Lv " + (GameManager.currentworld + 1) + "_" + lvl);
            Analytics.CustomEvent(levelfailed, parameters);


            if(RELAY_MODE) {
                RELAY_DEAD[GameManager.currentSmashy] = true;
            }

            GameObject newLUI = Instantiate(loselui);
            newLUI.GetComponent<Animator>().SetTrigger("endlevel");

            Everyplay.StopRecording();
            // Re-sorting the achievements here means the progress added above is reflected before
            // the save.
            Achievements.Initialize();
            GameManager.Save();
        }
    }

    public void restart()
    {
        // Restarts the level by reloading the current scene.
        Application.LoadLevel(Application.loadedLevelName);
    }
}

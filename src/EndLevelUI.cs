/*
 * Runs the end-of-level screen: it tallies the run's score, awards stars and bonuses, saves
 * progress, and then stacks a series of tappable banners below the results (ad offer, pachinko,
 * achievement, world unlock, challenge, heart, rate, next). Awake works out the star thresholds
 * and the value of each trampoline from the level data, then starts scoreRaise half a second
 * later. scoreRaise calls checkStars during the count, then checkChallenge, evaluateStars,
 * achievementCheck and GameManager.Save in that order, before it spawns bars. A click during the
 * tally sets loaded, which skips the remaining timed pauses. Banners are kept in a dictionary
 * keyed by type, so spawnBar, replaceBar and removeBar can keep their vertical slots aligned,
 * while the outro flag blocks a second exit once a button has started leaving. The static ad flags
 * and try count outlive the scene and are read by dip and analytics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class EndLevelUI : MonoBehaviour
{
    /// <summary>
    /// Each value can key at most one entry in banners, because Dictionary.Add throws on a repeated
    /// key.
    /// </summary>
    private enum BarType
    {
        Pachinko,
        Advert,
        Cheevo,
        Next,
        World,
        Challenge,
        Heart,
        Rate
    }

    /// <summary>
    /// These are static, so they survive scene loads. spawnBar sets showed_the_ad, HandleShowResult
    /// sets watched_the_ad, and dip reports both and then clears them.
    /// </summary>
    public static bool watched_the_ad;
    public static bool showed_the_ad = false;
    public static EndLevelUI instance;

    public Animator[] stars;
    public Transform[] dials;
    /// <summary>
    /// Stars earned so far in this tally, from 0 to 3. Each successful checkStars call raises it by
    /// exactly one, and evaluateStars and the header text read its final value.
    /// </summary>
    public int STARS = 0;
    public GameObject replayButton;
    public GameObject nextBar;
    public GameObject worldbar;
    public GameObject pachinkoBar;
    public GameObject showAdBar;
    public GameObject cheevoBar;
    public GameObject heartBar;
    public GameObject challengeBar;
    public GameObject rateBar;

    [HideInInspector]
    public bool win = false;
    [HideInInspector]
    public UnityEngine.UI.Text score;
    UnityEngine.UI.Text math;
    public UnityEngine.UI.Text MYmath;
    public UnityEngine.UI.Text header;
    public UnityEngine.UI.Text header2;
    public UnityEngine.UI.Text ace;
    public UnityEngine.UI.Text clutch;
    public RectTransform pointsbar;

    /// <summary>
    /// Hearts given to the current smashy. evaluateStars computes it, and scoreRaise also uses it
    /// as the size of the heart particle burst.
    /// </summary>
    private int love;
    int points;
    /// <summary>
    /// The one-star threshold. checkStars derives the two- and three-star thresholds from it, and
    /// addScore scales the points bar against three times this value.
    /// </summary>
    int minPoints;
    /// <summary>
    /// Points added for each trampoline left unused. The clutch and ace bonuses are multiples of
    /// it.
    /// </summary>
    int points_per_tram;
    /// <summary>
    /// Set once an exit or an ad has started. loadPachinko, tapHeart, tapAchievement,
    /// loadAdvertisement and loadReplay ignore taps while it is set; HandleShowResult clears it
    /// again.
    /// </summary>
    bool outro;
    /// <summary>
    /// Set by a click during the tally, or at the end of the bar sequence. While it is false,
    /// scoreRaise inserts its pauses between steps.
    /// </summary>
    bool loaded;
    /// <summary>
    /// Stops a second pachinko bar being offered from tapAchievement, loadAdvertisement or
    /// HandleShowResult once one has been shown.
    /// </summary>
    bool showpachinko = false;
    /// <summary>
    /// Turns true only after the first half-second wait in scoreRaise, so a click that arrives too
    /// early cannot skip the tally.
    /// </summary>
    bool activeload;
    /// <summary>
    /// Counts attempts across retries of the level, since it is incremented every time the tally
    /// starts. analytics reports it, and evaluateStars then resets it to 0.
    /// </summary>
    static public int tries;

    public string[] smash3;
    public string[] smash2;
    public string[] smash1;
    public string smash0;

    bool firsttime;

    public ParticleSystem sparkle;
    public ParticleSystem loveParticle;
    public AudioClip chaching;
    public AudioClip dading;
    public AudioClip heartFX;
    public AudioClip heartblurb;

    /// <summary>
    /// Starts at 1 and becomes 2 as soon as any bar spawns. This lets the rate bar appear only when
    /// no other bar has, and doubles the pause before the next-level bar.
    /// </summary>
    int twobar = 1;

    public GameObject coinConfetti;

    /// <summary>
    /// Copied from GameManager in Awake. Some later code reads GameManager.currentlevel directly
    /// instead.
    /// </summary>
    static int world, level;

    Cheevo cheevo;
    bool freemoney;
    /// <summary>
    /// Index of a world unlocked by this run, or 0 for none. World 0 is never set here, because the
    /// unlock loop in evaluateStars starts at 1.
    /// </summary>
    int unlockworld;
    int initialscore;
    bool challengecomplete = false;

    /// <summary>
    /// Bars currently on screen, keyed by type. Its count sets where the next bar goes, and its
    /// entries are looked up by the tap handlers.
    /// </summary>
    Dictionary<BarType,GameObject> banners;

    /// <summary>
    /// Captures the level, finds the score labels, and precomputes the scoring constants before the
    /// delayed tally starts.
    /// </summary>
    void Awake()
    {
        instance = this;
        banners = new Dictionary<BarType, GameObject>();
        world = GameManager.currentworld;
        level = GameManager.currentlevel[world];
        score = GameObject.Find("TrampolineCount").GetComponent<UnityEngine.UI.Text>();
        // Raises the trampoline counter above the rest of the UI so that it stays visible while
        // scoreRaise counts it down.
        score.GetComponent<Canvas>().sortingOrder = 100;

        math = GameObject.Find("Score").GetComponent<UnityEngine.UI.Text>();

        Invoke("activate", 0.5f);

        points = 0;
        // For example, a brickMultiplier of 1 and 20 bricks gives a minPoints of 2000.
        minPoints = (int)(LevelManager.instance.brickMultiplier * 100f * GameplayManager.instance.totalbricks);
        // This makes the threeStars number of trampolines worth twice minPoints, so clearing the
        // bricks with that many left reaches three stars. With minPoints 2000 and threeStars 10
        // this gives (4000)/10 = 400. The division is integer, so any remainder is dropped.
        points_per_tram = (minPoints * 2) / (LevelManager.instance.threeStars);


        dials[0].transform.localPosition = new Vector3(-1.75f, 0.32f, 0);
        // The second dial sits at the fraction twoStars/threeStars along a span of 3.5. For
        // example, 6/10 puts it at -1.75 + 2.1 = 0.35.
        dials[1].transform.localPosition = new Vector3(-1.75f + 3.5f * ((float)LevelManager.instance.twoStars / LevelManager.instance.threeStars), 0.32f, 0);


        // On the last level, level + 1 runs past the array and the catch swallows the error, so
        // firsttime keeps its default of false there.
        try{
            firsttime = !GameManager.unlockedlevels[world, level + 1];
        }catch{
        }
        print("First time?"+firsttime);

        // This snapshot of the world 0, level 2 score is taken before this run saves anything. The
        // tutorial checks later compare against it, so they still see the pre-level value after
        // highscores is updated.
        initialscore = GameManager.highscores[0,2];

    }

    /// <summary>
    /// After activeload, the first click sets loaded, which turns the coroutine's later waits into
    /// no-ops.
    /// </summary>
    void Update()
    {

        if (!loaded && activeload && Input.GetMouseButtonDown(0))
        {
            loaded = true;
            Shake.instance.shake(1, 1);
        }
    }
    void activate() 
    {
        // If no score label was found in Awake, the tally never starts and no bars appear.
        if (score != null)
            StartCoroutine(scoreRaise());
    }

    /// <summary>
    /// Drives the whole results sequence: the animated base score, the trampoline count-up, the
    /// clutch and ace bonuses, saving, the header and replay, and then one bar after another with
    /// short gaps.
    /// </summary>
    IEnumerator scoreRaise()
    {
        score.color = Color.white;
        // Incremented on every level end, whatever the result; only evaluateStars resets it.
        tries++;
        score.gameObject.layer = LayerMask.NameToLayer("UI");
        yield return new WaitForSeconds(0.5f);
        activeload = true;
        int startscore = GameplayManager.instance.score;
        int startbricks = GameplayManager.instance.trampolinesLeft;

        float time = 0;
        // Advances by twice the frame time, so the base score rolls up over about half a second.
        // Each frame shows the remaining base score in math and the points gathered so far in
        // MYmath.
        while (time < 1)
        {
            time += Time.deltaTime * 2;
            points = (int)(time * startscore);
            addScore(3);
            math.text = "" + Mathf.Max(0, startscore - points);
            MYmath.text = "" + points;
            // checkStars grants at most one star per call, so a large jump in a single frame only
            // yields its remaining stars on later frames.
            if (checkStars(points))
                if (!loaded)
                    yield return new WaitForSeconds(0.5f);
            yield return null;
        }

        points = startscore;
        math.text = "";

        MYmath.text = "" + points;


        // With no trampolines left, a clutch bonus of twice points_per_tram is given. For example,
        // a points_per_tram of 400 gives +800.
        if (startbricks == 0)
        {
            // clutch bonus
            if (!loaded)

                yield return new WaitForSeconds(0.5f);
            AudioManager.instance.playSound(0);
            Shake.instance.shake(1, 1);
            clutch.transform.parent.gameObject.SetActive(true);
            clutch.text = "CLUTCH +" + points_per_tram * 2;
            points += points_per_tram * 2;

            MYmath.text = "" + points;

            Achievements.addToAchievement(3, 1);
            addScore(30);
            if (checkStars(points))
            {
                // A single bonus can cross two thresholds, and checkStars awards just one per
                // call, so a second call picks up the next star.
                checkStars(points);
                if (!loaded)

                    yield return new WaitForSeconds(0.5f);
            }
        }
        // Moves each remaining trampoline into the score one at a time, adding points_per_tram and
        // decreasing the displayed count.
        while (startbricks > 0)
        {
            // count up bricks
            startbricks--;
            score.text = "" + startbricks;
            points += points_per_tram;
            MYmath.text = "" + points;
            addScore(30);

            if (checkStars(points))
                if (!loaded)
                    yield return new WaitForSeconds(0.5f);
            AudioManager.instance.playSound(0);
            if (!loaded)
                yield return new WaitForSeconds(0.1f);
        }
        // ace bonus
        if (GameplayManager.ace)
        {
            if (!loaded)

                yield return new WaitForSeconds(0.5f);
            AudioManager.instance.playSound(0);
            // The ace bonus is one point more than the clutch bonus. For example, 400 per
            // trampoline gives +801.
            ace.text = "ACE +" + (points_per_tram * 2 + 1);
            ace.transform.parent.gameObject.SetActive(true);
            points += points_per_tram * 2 + 1;
            MYmath.text = "" + points;

            Achievements.addToAchievement(2, 1);
            addScore(30);
            if (checkStars(points))
            {
                checkStars(points);
                if (!loaded)

                    yield return new WaitForSeconds(0.5f);
            }
        }

        // final score: the best run's is kept
        GameManager.highscores[world, level] = Mathf.Max(GameManager.highscores[world, level], points);

        // check for challenges
        challengecomplete = checkChallenge(STARS);
        int starsbefore = GameManager.stars[world, level];
        // evaluate score 
        evaluateStars(STARS);

        // check achievements

        achievementCheck();

        // Save
        GameManager.Save();

        // Achievements
        cheevo = Achievements.showAchievement();

        if (!loaded)
            yield return new WaitForSeconds(1.0f);

        score.gameObject.SetActive(false);

        // The header comes from a random line of the array for the star count; zero stars uses the
        // single smash0 string. header2 repeats the same text.
        if (STARS == 3)
            header.text = smash3[Random.Range(0, smash3.Length)];
        else if (STARS == 2)
            header.text = smash2[Random.Range(0, smash2.Length)];
        else if (STARS == 1)
            header.text = smash1[Random.Range(0, smash1.Length)];
        else
            header.text = smash0;
        header2.text = header.text;

        if (!loaded)
            AudioManager.instance.playSound(5);

        if (Everyplay.IsSupported() || Application.isEditor)
        {
            Everyplay.SetMetadata("level_name", GameManager.currentlevel[world]+1);
            Everyplay.SetMetadata("stars", STARS);
            Everyplay.SetMetadata("flavor", header.text);
            Everyplay.SetMetadata("world", world + 1);
            Everyplay.SetMetadata("smashy", GameManager.smashies[GameManager.currentSmashy]);
            Everyplay.StopRecording();

            yield return new WaitForSeconds(0.3f);
            replayButton.SetActive(true);
            string n = "";
            AudioManager.instance.playSound(0);
            // Pads smashy ids 1 to 9 to two digits. For example, 7 loads "SmashyMeshes/07", while
            // 0 and 12 load "SmashyMeshes/0" and "SmashyMeshes/12".
            if (GameManager.currentSmashy > 0 && GameManager.currentSmashy < 10)
                n = "0";
            foreach (GameObject ball in GameObject.FindGameObjectsWithTag("circle"))
            {
                Object.Destroy(ball);
            }
            GameObject smashy = Instantiate(Resources.Load("SmashyMeshes/" + n + GameManager.currentSmashy, typeof(GameObject))) as GameObject;
            smashy.transform.position = new Vector3(0, 4, -1.5f);
            smashy.transform.Rotate(-5, -15, 3);
            smashy.transform.localScale = smashy.transform.localScale * 1.8f;

            if (GameManager.currentSmashy == 12)
                AudioManager.instance.playSound(smashy.GetComponent<WinSound>().sound());
        }

        yield return new WaitForSeconds(0.3f);

        // love
        if (GameManager.currentSmashy != 0 && !GameManager.boughtsmashies[GameManager.currentSmashy] && GameManager.smashyMAXhearts[GameManager.currentSmashy] <= 5)
        {
            loveParticle.Emit(love);
            AudioManager.instance.playSoundPitched(heartblurb);
            loveParticle.emissionRate = GameManager.smashylove[GameManager.currentSmashy] / 25.0f;
            loveParticle.Play();
        }

        // Try to show ad if available and not already shown
        bool adBarShown = false;
        // The ad offer needs an ad that is ready, no earlier reward on this level, a level beyond
        // the first three of world 0, and three stars.
        if (!GameManager.watched_ad[world, level] && Advertisement.IsReady())
        {
            if (level > 2 || world > 0)
            {
                if (STARS > 2)
                {
                    yield return new WaitForSeconds(.5f);
                    spawnBar(BarType.Advert);
                    adBarShown = true;
                }
            }
        }

        // Pachinko is offered only when the ad bar was not, so the two never start together. Later
        // taps can still swap the ad for pachinko.
        if (!adBarShown && GameManager.coins >= 50 && !GameManager.areAllSmashiesUnlocked())
        {
            yield return new WaitForSeconds(0.5f);
            spawnBar( BarType.Pachinko);
        }


        // Achievement bars are held back on the first two levels of world 0. There, tapAchievement
        // handles the tutorial flow instead.
        if (cheevo != null)
            if (GameManager.currentworld != 0 ||GameManager.currentlevel[GameManager.currentworld] > 1)
            {            
                yield return new WaitForSeconds(0.5f);
                spawnBar(BarType.Cheevo);
            }

        print(unlockworld + "WOW");
        if (unlockworld> 0)
        {
            yield return new WaitForSeconds(0.5f);
            // world unlocked
            spawnBar(BarType.World);
        }


        if (challengecomplete)
        {
            yield return new WaitForSeconds(0.5f);
            spawnBar(BarType.Challenge);
        }

        // A heart bar appears once the stored love is at least 25 above the amount spent on hearts
        // beyond three. For example, 3 max hearts needs 25 love, and 4 needs 50.
        if (GameManager.smashylove[GameManager.currentSmashy] - 25 * (GameManager.smashyMAXhearts[GameManager.currentSmashy] - 3) >= 25)
        {
            yield return new WaitForSeconds(0.5f);
            spawnBar(BarType.Heart);
        }

        // From here on the sequence runs without the skippable pauses, and clicks no longer affect
        // it.
        loaded = true;

        // The rate prompt shows only when no other bar has appeared, only once overall (FLAGS[1]
        // is saved), and only after world 0 level 14 has a score.
        if (twobar == 1 && !GameManager.FLAGS[1] && GameManager.highscores[0, 14] > 0)
        {
            GameManager.FLAGS[1] = true;
            GameManager.Save();
            spawnBar(BarType.Rate);
        }

        yield return new WaitForSeconds(0.3f*twobar);

        // During the tutorial case, which is world 0 level 2 not yet scored and FLAGS[3] unset,
        // the next bar is withheld and spawnNextTutorial adds it after the achievement is tapped.
        if(!(GameManager.currentlevel[0] == 2 && GameManager.currentworld == 0 && GameManager.FLAGS[3]==false && initialscore == 0) )
        {
            print(!(GameManager.currentlevel[0] == 2));
            print(!(GameManager.currentworld == 0));
            print(GameManager.FLAGS[3]);
            print(GameManager.highscores[0,2] > 0);
            spawnBar(BarType.Next);
        }
        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// True only when the challenge smashy is unlocked, the run earned three stars, this level's
    /// challenge is set for the current smashy, and that challenge is active. On success, that
    /// smashy's challenge counter goes up by one.
    /// </summary>
    private bool checkChallenge(int starcount)
    {

        if (GameManager.unlockedsmashies[7])
            if (starcount == 3 && GameManager.CHALLENGES[world, GameManager.currentlevel[world]] == GameManager.currentSmashy && GameManager.currentChallenges[world, GameManager.currentlevel[world]])
            {
                GameManager.activeChallenges[GameManager.currentSmashy]++;
                return true;
            }
        return false;
    }



    /// <summary>
    /// Stores the best star result, works out love, unlocks worlds and levels, sends analytics, and
    /// grants love to the smashy.
    /// </summary>
    void evaluateStars(int starcount)
    {
        // Love starts at the star count, gains 2 on a first clear or 1 on an improvement, and
        // loses 2 otherwise. It is then raised to at least 1. For example, a first three-star
        // clear gives 5, and replaying for two stars when three are already held gives 0, which
        // becomes 1.
        love = starcount;
        int before = GameManager.totalStars();
        if (GameManager.stars[world, GameManager.currentlevel[world]] < starcount)
        {
            if (GameManager.stars[world, GameManager.currentlevel[world]] == 0)
                love += 2;
            else
                love += 1;
            GameManager.stars[world, GameManager.currentlevel[world]] = starcount;
        }
        else
        {
            love -= 2;
        }

        if (GameManager.stars[world, GameManager.currentlevel[world]] > 3)
            GameManager.stars[world, GameManager.currentlevel[world]] = 3;

        //per smashie

        if (GameManager.smashystars[GameManager.currentSmashy, world, GameManager.currentlevel[world]] < starcount)
            GameManager.smashystars[GameManager.currentSmashy, world, GameManager.currentlevel[world]] = starcount;



        int after = GameManager.totalStars();

        // Only the net gain in total stars is added to the achievement group. Crossing 270 total
        // stars in this run sets the counter of challenge 7.
        if (after > before)
        {
            Achievements.addToAchievementGroup(1, after - before);

            if (before < 270 && after >= 270)
            {
                GameManager.activeChallenges[7] = 5;
                GameManager.Save();
            }

        }

        // A world unlocks once the total stars reach its requirement and the previous world's
        // final level (index 29) has a score. If several worlds qualify at once, unlockworld keeps
        // the highest.
        for (int i = 1; i < GameManager.UNLOCKSTARS.Length; i++)
        {
            if (GameManager.unlockedworlds[i] == false && after >= GameManager.UNLOCKSTARS[i] && GameManager.highscores[i - 1, 29] > 0)
            {
                // unlock world in star area
                GameManager.unlockedworlds[i] = true;
                unlockworld = i;
            }
        }


        GameManager.unlockedlevels[world, GameManager.currentlevel[world]] = true;
        // Levels run from 0 to 29, so the last level has no next level to unlock.
        if (GameManager.currentlevel[world] < 29)
            GameManager.unlockedlevels[world, GameManager.currentlevel[world] + 1] = true;

        // Must run before tries is reset, because analytics reports the count.
        analytics(starcount);

        tries = 0;
        // calculate love
        love = Mathf.Max(love, 1);
        if (GameManager.smashyMAXhearts[GameManager.currentSmashy] <= 5 && !GameManager.boughtsmashies[GameManager.currentSmashy] && GameManager.currentSmashy != 0)
        {
            GameManager.addLove(love);
        }
        else
        {
            // Zeroed so that scoreRaise's checks and burst stay consistent for smashies that
            // cannot receive love.
            love = 0;
        }
    }

    /// <summary>
    /// Stacks bars downward in slots of 1.65, starting at 0.48. The first three bars sit at 0.48,
    /// -1.17 and -2.82.
    /// </summary>
    void spawnBar(BarType type)
    {
        spawnBar(type, .48f - 1.65f * banners.Count);
    }

    /// <summary>
    /// Builds the bar for the given type, hooks its button to the matching handler, plays its
    /// sound, and records it in banners at the given height.
    /// </summary>
    void spawnBar(BarType type, float ypos)
    {
        GameObject bar = null;
        // Any spawned bar flips twobar, which suppresses the rate prompt and lengthens the pause
        // before the next bar.
        twobar = 2;
        if (type == BarType.Pachinko)
        {
            bar = Instantiate(pachinkoBar);
            bar.GetComponentInChildren<Button>().onClick.AddListener(loadPachinko);
            AudioManager.instance.playSound(chaching);
            showpachinko = true;
        }
        else if (type == BarType.Advert)
        {
            bar = Instantiate(showAdBar);
            bar.GetComponentInChildren<Button>().onClick.AddListener(loadAdvertisement);
            bar.GetComponentInChildren<Text>().text = "Watch ad for 75 coins";
            showed_the_ad = true;
            AudioManager.instance.playSoundNoPitch(25);
        }
        else if (type == BarType.Cheevo)
        {
            bar = Instantiate(cheevoBar);
            bar.GetComponentInChildren<Button>().onClick.AddListener(tapAchievement);
            bar.GetComponent<AchievementNode>().Spawn(cheevo);
            AudioManager.instance.playSound(dading);
        }
        else if(type == BarType.Next)
        {
            // spawn next level
            bar = nextBar;
        }
        else if(type == BarType.World)
        {
            bar = Instantiate(worldbar);
            bar.GetComponent<Button>().onClick.AddListener(loadWorld);
            bar.GetComponentInChildren<Text>().text = "WORLD " + ((unlockworld+1)) + " UNLOCKED!";
            GameObject p = Instantiate(Resources.Load("Planets/" + (unlockworld+1))) as GameObject;
            p.transform.SetParent(bar.transform.GetChild(1));
            p.transform.localScale = new Vector3(1, 1, 1);
            p.transform.localPosition = Vector3.zero;
            AudioManager.instance.playSound(dading);
        }
        else if (type == BarType.Challenge)
        {
            bar = Instantiate(challengeBar);
            // When the counter reaches 5, the bar announces the unlocked skin; otherwise it shows
            // progress as a count out of 5, such as "3/5".
            if (GameManager.activeChallenges[GameManager.currentSmashy] == 5)
                bar.transform.GetChild(0).GetComponent<Text>().text = "SKIN UNLOCKED: " + GameManager.smashies[GameManager.currentSmashy];
            else
                bar.transform.GetChild(0).GetComponent<Text>().text = "CHALLENGE COMPLETE!";

            bar.transform.GetChild(1).GetComponent<Text>().text = "" + GameManager.activeChallenges[GameManager.currentSmashy] + "/5";
        }
        else if( type == BarType.Heart)
        {
            AudioManager.instance.playSound(heartFX);
            bar = Instantiate(heartBar);
            bar.GetComponent<Button>().onClick.AddListener(tapHeart);       
            string add = "!!!";
            // The wording grows with the max hearts: "!!!" up to 3, " A LOT!!" at 4, and "
            // FOREVER!" from 5.
            if (GameManager.smashyMAXhearts[GameManager.currentSmashy] == 4)
                add = " A LOT!!";
            else if (GameManager.smashyMAXhearts[GameManager.currentSmashy] >= 5)
                add = " FOREVER!";
            bar.transform.GetChild(0).GetComponent<Text>().text = GameManager.smashies[GameManager.currentSmashy] + " LOVES YOU" + add;
        }
        else if(type == BarType.Rate)
        {
            bar = Instantiate(rateBar);
            bar.GetComponentInChildren<Button>().onClick.AddListener(rateUs);
            AudioManager.instance.playSound(dading);
        }

        if (bar != null)
        {
            bar.GetComponent<Animator>().SetTrigger("popup");
            // Each bar is parented under the first child and positioned from x = -12, where the
            // "popup" animation takes over.
            bar.transform.SetParent(transform.GetChild(0));
            bar.transform.localPosition = new Vector3(-12, ypos, 0);
        }

        banners.Add(type, bar);
    }

    /// <summary>
    /// Puts the new bar at the old one's height. If the old type is not in banners, nothing
    /// happens.
    /// </summary>
    void replaceBar(BarType oldbar, BarType newbar)
    {
        bool foundIt = false;
        float location = 0;
        foreach(BarType band in banners.Keys)
        {
            if (oldbar == band)
            {
                location = banners[band].transform.localPosition.y;
                foundIt = true;
            }
        }
        if (foundIt)
        {
            banners.Remove(oldbar);
            spawnBar(newbar, location);
        }
    }

    /// <summary>
    /// Removes the entry, then slides every bar that sits lower on screen up by one slot. The type
    /// must be present, because the indexer throws on a missing key.
    /// </summary>
    void removeBar(BarType bar)
    {
        Transform destroyed = banners[bar].transform;
        banners.Remove(bar);
        foreach (BarType band in banners.Keys)
        {
            if (destroyed != null && banners[band] != null)
            {
                if (banners[band].transform.position.y < destroyed.position.y)
                {
                    StartCoroutine(moveUp(banners[band].transform));
                }
            }
        }
    }

    IEnumerator moveUp(Transform bar)
    {
        // Lower bars have a more negative y and so wait longer. For example, a world y of -3 waits
        // 0.3 seconds, which staggers the slide from the top down.
        yield return new WaitForSeconds(bar.position.y * -0.1f);
        float time = 0;
        float ypos = bar.transform.localPosition.y;

        while (time < 1)
        {
            // The slide takes about a sixth of a second; afterwards the bar is snapped exactly one
            // slot, 1.65, higher.
            time += Time.deltaTime * 6;
            bar.transform.localPosition = new Vector3(0, ypos + time * 1.65f, 0);
            yield return null;
        }

        bar.transform.localPosition = new Vector3(0, ypos + 1.65f, 0);

    }


    public void rateUs()
    {
        Application.OpenURL("market://details?id=com.synorex.smashybrick");
        // The rate bar is destroyed one second after the store page is opened.
        Destroy(banners[BarType.Rate], 1.0f);
    }

    /// <summary>
    /// Grants the level- and smashy-specific achievements from this run's points and state. It then
    /// updates the coin achievements and reinitialises the achievement data.
    /// </summary>
    void achievementCheck()
    {
        if (GameManager.currentlevel[world] == 2)
            Achievements.addToAchievement(0, 1);


        switch (GameManager.currentSmashy)
        {
            case 0:
                if (world == 1 && GameManager.currentlevel[world] == 20 && points >= 30000)
                    Achievements.addToAchievement(14, 1);
                break;
            case 3:
                if (world == 0 && GameManager.currentlevel[world] == 7 && points >= 20000)
                    Achievements.addToAchievement(16, 1);
                break;

            case 6:
                if (world == 0 && GameManager.currentlevel[world] == 12 && GameplayManager.instance.trampolinesLeft == 4)
                    Achievements.addToAchievement(15, 1);
                break;

            case 8:
                if (SmashyBunny.achievement && world == 0 && GameManager.currentlevel[world] == 24)
                    Achievements.addToAchievement(20, 1);
                break;

            case 11:
                if (SmashyBully.achievement && world == 1 && GameManager.currentlevel[world] == 4)
                    Achievements.addToAchievement(19, 1);
                break;
        }

        Achievements.checkCoinAchievement();

        // A negative entry, such as the -1 that analytics counts as unlocked, skips this.
        // Otherwise the coins still tagged in the scene are added.
        if (GameManager.achievements[24] >= 0)
        {
            Achievements.addToAchievement(24, (GameObject.FindGameObjectsWithTag("coin").GetLength(0)));
        }
        Achievements.Initialize();


    }

    void analytics(int starcount)
    {
        // Index 29 is a world's final level, so clearing it also sends a world summary.
        if (GameManager.currentlevel[world] == 29)
        {
            string eventName = "BeatWorld" + world;
            Dictionary<string, System.Object> dict2 = new Dictionary<string, System.Object>();
            dict2.Add("Smashies", GameManager.totalSmashies());
            dict2.Add("WatchedAdsPct", GameManager.adPressedPct(world));
            dict2.Add("Stars", GameManager.totalStars());
            dict2.Add("Coins", GameManager.coins);
            dict2.Add("AchievementsUnlocked", Achievements.achievements.Values.Count(c => GameManager.achievements[c.index] == -1 || GameManager.achievements[c.index] >= c.requirement));
            Analytics.CustomEvent(eventName, dict2);
        }

        string tried = "" + tries + " tries";
        // Tries are bucketed as "1 tries" to "3 tries", and anything above 3 becomes "4+ tries".
        if (tries > 3)
            tried = "4+ tries";

        // This local variable hides the static level field. The label is zero-padded, so world 0
        // index 4 reports "Lv 1_05".
        string level = "" + (GameManager.currentlevel[GameManager.currentworld] + 1);
        if (GameManager.currentlevel[GameManager.currentworld] + 1 < 10)
            level = "0" + level;

        string eventName2 = "BeatLevel";
        Dictionary<string, System.Object> dict = new Dictionary<string, System.Object>();
        dict.Add("Tries", tried);
        dict.Add("Level", "Lv " + (GameManager.currentworld + 1) + "_" + level);
        dict.Add("Stars", starcount + " stars");
        dict.Add("Smashy", ""+GameManager.smashies[GameManager.currentSmashy]);
        dict.Add("FirstTime", firsttime);
        Analytics.CustomEvent(eventName2, dict);
    }


    void addScore(int spark)
    {

        if (pointsbar.sizeDelta.x < 7)
        {
            pointsbar.sizeDelta = new Vector2(5.25f * ((float)points / (minPoints * 3)), 0.3f);
            sparkle.transform.localPosition = new Vector3(-3.5f + 5.25f * ((float)points / (minPoints * 3)), 0.32f);
            if (pointsbar.sizeDelta.x >= 7)
            {
                pointsbar.sizeDelta = new Vector2(7, 0.3f);
                sparkle.transform.localPosition = new Vector3(3.2f, 0.32f);
            }
        }
        else
        {
            GUIManager.instance.addCoin();
            AudioManager.instance.playSound(12);
            pointsbar.sizeDelta = new Vector2(7, 0.3f);
        }

        sparkle.Emit(spark);
    }



    bool checkStars(int x)
    {
        if (x >= minPoints * 3 && STARS == 2)
        {
            STARS++;
            trigger(stars[2]);
            AudioManager.instance.playStars(2);
            return true;
        }
        else if (x >= minPoints + (minPoints * 2) * ((float)LevelManager.instance.twoStars / LevelManager.instance.threeStars) && STARS == 1)
        {
            STARS++;
            trigger(stars[1]);
            AudioManager.instance.playStars(1);
            return true;
        }
        else if (x >= minPoints && STARS == 0)
        {
            STARS++;
            trigger(stars[0]);
            AudioManager.instance.playStars(0);
            return true;
        }

        return false;
    }



    void trigger(Animator star)
    {
        ParticleManager.instance.breakCoin(star.transform.position + new Vector3(0, 0, -2));
        star.SetTrigger("start");
    }

    public void loadReplay()
    {
        if (!outro)
          Everyplay.ShowSharingModal();
    }
    /// <summary>
    /// Called before leaving for another scene. It counts one more level since the last ad, reports
    /// whether an offered ad was watched or passed, and resets the static flags for the next level
    /// end.
    /// </summary>
    public static void dip()
    {
        GameManager.last_ad++;



        if (showed_the_ad)
        {
            if (watched_the_ad)
            {
                string eventName = "AdWatchedWin";
                Dictionary<string, System.Object> dict = new Dictionary<string, System.Object>();
                dict.Add("Current Coins", GameManager.coins);
                dict.Add("LEVELSSINCELASTADWATCH", GameManager.levelsSinceAd());
                dict.Add("Current Smashies", GameManager.howManySmashiesUnlocked());
                Analytics.CustomEvent(eventName, dict);
                // A watched ad resets the counter of levels since the last ad.
                GameManager.last_ad = 0;
            }
            else
            {
                string eventName = "AdPassedWin";
                Dictionary<string, System.Object> dict = new Dictionary<string, System.Object>();
                dict.Add("Current Coins", GameManager.coins);
                dict.Add("LEVELSSINCELASTADWATCH", GameManager.levelsSinceAd());
                dict.Add("Current Smashies", GameManager.howManySmashiesUnlocked());
                Analytics.CustomEvent(eventName, dict);
            }
        }

        showed_the_ad = false;
        watched_the_ad = false;

    }

    public void loadPachinko()
    {
        if (!outro)
        {
            dip();
            AudioManager.instance.playSound(19);
            if (coinConfetti != null)
                coinConfetti.GetComponent<ParticleSystem>().Stop();
            // The bar widens over the screen, and moving it to the last sibling draws it above the
            // other bars before the scene changes one second later.
            banners[BarType.Pachinko].GetComponent<Animator>().SetTrigger("widen");
            banners[BarType.Pachinko].transform.SetAsLastSibling();
            outro = true;
            Invoke("loadPachinko2",1.0f);
        }
    }

    void loadPachinko2()
    {
        UnityEngine.Application.LoadLevel("pachinko");
    }

    /// <summary>
    /// This handler has no outro check. It sets the current world to the newly unlocked one and
    /// saves before loading the world scene.
    /// </summary>
    public void loadWorld()
    {
        dip();
        AudioManager.instance.playSound(19);
        outro = true;
        GameManager.currentworld = unlockworld;
        GameManager.Save();
        UnityEngine.Application.LoadLevel("worlds");
    }

    public void tapHeart()
    {
        if (!outro)
        {
            // Adds one max heart and refills the current hearts to the new maximum. The event name
            // follows the new count, for example "4HeartsUnlocked".
            GameManager.smashyMAXhearts[GameManager.currentSmashy]++;
            GameManager.smashyhearts[GameManager.currentSmashy] = GameManager.smashyMAXhearts[GameManager.currentSmashy];
            GameManager.Save();
            banners[BarType.Heart].GetComponent<Animator>().SetTrigger("cheevo");



            string eventName = GameManager.smashyMAXhearts[GameManager.currentSmashy] + "HeartsUnlocked";
            Dictionary<string, System.Object> dict = new Dictionary<string, System.Object>();
            dict.Add("Smashy", GameManager.smashies[GameManager.currentSmashy]);
            Analytics.CustomEvent(eventName, dict);

            loveParticle.startSize = 1;
            loveParticle.Emit(10);
            loveParticle.Play();
            removeBar(BarType.Heart);
            AudioManager.instance.playSound(heartFX);
        }
    }

    public void tapAchievement()
    {
        if (!outro)
        {
            // This is the tutorial case in which scoreRaise withheld the next bar, so it is added
            // here one second after the tap.
            if (GameManager.currentlevel[0] == 2 && GameManager.currentworld == 0 && GameManager.FLAGS[3]==false && initialscore == 0)
            {
                Invoke("spawnNextTutorial", 1f);
            }
            AudioManager.instance.playSound(chaching);

            Achievements.redeemAchievement();
            GameObject c = Instantiate(coinConfetti, banners[BarType.Cheevo].transform.position + new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
            Destroy(c, 3);
            banners[BarType.Cheevo].GetComponent<Animator>().SetTrigger("cheevo");


            // Removing the Button means the achievement cannot be redeemed a second time.
            Destroy(banners[BarType.Cheevo].GetComponent<Button>());

            // After a one-second delay, the achievement bar is replaced by a pachinko bar in the
            // same slot; otherwise the bar is removed at once.
            if (GameManager.coins >= 50 && !GameManager.areAllSmashiesUnlocked() && showpachinko == false)
            {
                // player has enough to spend, and has not watched ad yet. Spawn a pachinko with delay
                Invoke("tapCheevoToPachinko", 1.0f);
            }
            else
            {
                removeBar(BarType.Cheevo);
            }

            
        }
    }

    void spawnNextTutorial()
    {
        spawnBar(BarType.Next);
    }

    void tapCheevoToPachinko()
    {
        showpachinko = true;
        replaceBar(BarType.Cheevo, BarType.Pachinko);
    }

    /// <summary>
    /// The first tap starts the ad: outro is set, the bar widens, and loadAdvertisement2 runs one
    /// second later. When freemoney is set, the tap instead grants 25 coins directly.
    /// </summary>
    public void loadAdvertisement()
    {
        if (!outro && !freemoney)
        {
            outro = true;
            AudioManager.instance.playSound(19);
            banners[BarType.Advert].GetComponent<Animator>().SetTrigger("widen");
            banners[BarType.Advert].transform.SetAsLastSibling();
            Invoke("loadAdvertisement2", 1.0f);
        }
        else if (freemoney)
        {
            if (GUIManager.instance != null)
                GUIManager.instance.addCoin(25);
            else
                GameManager.addCoins(25);

            if(GameManager.coins >= 50 && !GameManager.areAllSmashiesUnlocked() && showpachinko == false)
            {
                replaceBar(BarType.Advert, BarType.Pachinko);
            }

            AudioManager.instance.playSound(chaching);
            GameObject c = Instantiate(coinConfetti, banners[BarType.Advert].transform.position + new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
            Destroy(c, 3);
        }
    }

    /// <summary>
    /// If no rewarded video is ready, outro is cleared so the other bars work again. The ad bar is
    /// hidden in either case.
    /// </summary>
    void loadAdvertisement2()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
            outro = false;

        banners[BarType.Advert].SetActive(false);
    }

    /// <summary>
    /// Only a finished ad pays the 75 coins, marks this level's ad as used so the ad bar is not
    /// offered here again, and swaps the ad bar for pachinko or removes it. A skipped or failed ad
    /// is only logged.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                AudioManager.instance.playSound(chaching);
                GameObject c = Instantiate(coinConfetti, new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
                Destroy(c, 3);
                Debug.Log("The ad was successfully shown.");
                GameManager.watched_ad[world, level] = true;
                watched_the_ad = true;
                if (GUIManager.instance != null)
                    GUIManager.instance.addCoin(75);
                else
                    GameManager.addCoins(75);
                if (GameManager.coins >= 50 && !GameManager.areAllSmashiesUnlocked() && showpachinko == false)
                {
                    // player has enough to spend. Spawn a pachinko in place of the ad bar
                    replaceBar(BarType.Advert, BarType.Pachinko);
                }
                else
                {
                    removeBar(BarType.Advert);
                }

                GameManager.recentAd = Time.time;
                GameManager.adAccumulator++;
                Achievements.addToAchievement(12, 1);
                GameManager.Save();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
        // Cleared for every result so that the remaining bars respond to taps again.
        outro = false;
    }
}

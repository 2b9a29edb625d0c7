/*
 * Builds every scene from code. Build picks a scene method by the lowercased name; each method
 * creates the camera, shared music and the objects its scripts look for, fills their fields, and
 * makes prefabs with Engine.Prefab for those scripts to use. Small helpers create named objects,
 * add components and wire buttons either by component and method name or by a delegate.
 * RegisterResources runs once from Game.Start and fills the resource paths, and a level scene
 * first loads the saved game so its ball matches the chosen smashy.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Soomla.Store.Example;

/// <summary>
/// Builds each scene the game loads, as the Unity editor would have saved it: the objects its
/// scripts expect, their inspector fields, and the prefabs and resources they instantiate. Art
/// is blank: meshes, sprites, clips and materials are named placeholders.
/// </summary>
public static class Scenes
{
    public static void Build(string scene)
    {
        // Lowercasing lets Level_2 and level_2 both reach Level, which gets the whole lowered
        // name; cutscene2 builds nothing and prints no warning, and any other unknown name only
        // prints one.
        string name = scene.ToLowerInvariant();
        Console.WriteLine("-- scene " + scene);
        if (name == "pretitle") Add<Pretitle>(Obj("Pretitle"));
        else if (name == "title") Title();
        else if (name == "worlds") Worlds();
        else if (name == "menu") Menu();
        else if (name == "pachinko") Pachinko();
        else if (name == "credits") CreditsScene();
        else if (name.StartsWith("level_")) Level(name);
        else if (name != "cutscene2") Console.WriteLine("-- no scene named " + scene);
    }

    /// <summary>What Resources.Load finds: the smashies' meshes and the planets.</summary>
    public static void RegisterResources()
    {
        for (int i = 0; i < GameManager.smashies.Length; i++)
        {
            // Pads 1 to 9 to two digits: smashy 3 becomes 03 and 12 stays 12, but 0 stays a single
            // 0.
            string n = (i > 0 && i < 10 ? "0" : "") + i;
            GameObject mesh = Obj("Smashy" + n);
            Add<MeshRenderer>(mesh);
            // Only smashy 12's mesh carries a WinSound; 12 is also the index BallFor gives a
            // DunkeyBall.
            if (i == 12) Add<WinSound>(mesh).index = 3;
            Resources.Register("SmashyMeshes/" + n, Engine.Prefab(mesh));
        }
        // Planets 2 to 4 only; nothing is registered as Planets/1.
        for (int w = 2; w <= 4; w++) Resources.Register("Planets/" + w, Engine.Prefab(Obj("Planet" + w)));
    }

    // ---- helpers

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool ui = false)
    {
        // UI objects get a RectTransform when made; Level relies on this when it sets the
        // change-smashy button's anchoredPosition.
        GameObject g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // Parenting without keeping world position, then setting localPosition, makes x and y
        // relative to the parent; z is always 0.
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

    static Text Label(string name, Transform parent, string text = "")
    {
        // Text defaults to empty, and the show input skips empty texts, so such a label stays
        // unseen until a script fills it.
        Text t = Add<Text>(Obj(name, parent, 0, 0, true));
        t.text = text;
        return t;
    }

    /// <summary>A button wired as in the editor: to a method of a component, copied with a prefab.</summary>
    static Button Btn(string name, Transform parent, Component target, string method)
    {
        Button b = Add<Button>(Obj(name, parent, 0, 0, true));
        // A null target leaves the button with no listener, as for the ChooseSmashy buttons in
        // Level; otherwise the listener names a method on that component rather than holding a
        // delegate.
        if (target != null) b.onClick.AddPersistentListener(target, method);
        return b;
    }

    static Button Btn(string name, Transform parent, UnityAction call)
    {
        Button b = Add<Button>(Obj(name, parent, 0, 0, true));
        // The listener is a delegate, so it keeps whatever the lambda captures, such as the
        // GUIManager for the pause and resume buttons.
        b.onClick.AddListener(call);
        return b;
    }

    /// <summary>
    /// Returns the object so it can be deactivated inside an expression, as with the win screen's
    /// boxes.
    /// </summary>
    static GameObject Inactive(GameObject g) { g.SetActive(false); return g; }
    static AudioClip Clip(string name) { return new AudioClip(name); }
    /// <summary>
    /// Names run from name0 to name(n-1): Clips("star", 3) gives star0, star1 and star2, and n of 0
    /// gives an empty array.
    /// </summary>
    static AudioClip[] Clips(string name, int n) { return Enumerable.Range(0, n).Select(i => Clip(name + i)).ToArray(); }
    static Material Mat(string name) { return new Material(name); }

    static Rigidbody2D Body(GameObject g, bool kinematic, float gravity = 1)
    {
        // Gravity scale defaults to 1; sliders, the pocket, the spinner and the trampoline pass 0
        // so gravity does not pull them.
        Rigidbody2D rb = Add<Rigidbody2D>(g);
        rb.isKinematic = kinematic;
        rb.gravityScale = gravity;
        return rb;
    }

    static T Collider<T>(GameObject g, bool trigger = false) where T : Collider2D
    {
        T c = Add<T>(g);
        c.isTrigger = trigger;
        return c;
    }

    static void Camera()
    {
        // Tagged MainCamera so it is found as the main camera; Shake and Animation go on the same
        // object.
        GameObject cam = Obj("Camera");
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        Add<Animation>(cam);
        Add<Shake>(cam);
    }

    static void EnsureMusic()
    {
        // Music is made only when no object of that name exists, so scenes that each call this
        // share one; Menu reads its clip after calling this, and Credits never calls it.
        if (GameObject.Find("Music") != null) return;
        GameObject m = Obj("Music");
        AudioSource source = Add<AudioSource>(m);
        source.clip = Clip("music");
        Add<Music>(m).source = source;
        Add<DontDestroyOnLoad>(m);
    }

    static GameObject AudioManagerPrefab()
    {
        GameObject g = Obj("AudioManager");
        Add<AudioSource>(g);
        AudioManager am = Add<AudioManager>(g);
        // Each call makes a new prefab, with 26 clips from sound0 to sound25 and 3 star clips.
        am.sounds = Clips("sound", 26);
        am.starSounds = Clips("star", 3);
        return Engine.Prefab(g);
    }

    static GameObject Particles(string name)
    {
        GameObject g = Obj(name);
        Add<ParticleSystem>(g);
        // The material takes the particle prefab's own name, for example BreakBrick.
        Add<ParticleSystemRenderer>(g).material = Mat(name);
        return Engine.Prefab(g);
    }

    static GameObject ParticleManagerPrefab()
    {
        GameObject g = Obj("ParticleManager");
        ParticleManager pm = Add<ParticleManager>(g);
        pm.breakbrick = Particles("BreakBrick");
        pm.breakbrick2 = Particles("BreakBrick2");
        pm.breakglass = Particles("BreakGlass");
        pm.breakcoin = Particles("BreakCoin");
        pm.fireworks = Particles("Fireworks");
        pm.fireboom = Particles("FireBoom");
        pm.normal = Particles("Normal");
        pm.snow = Particles("Snow");
        // Eight debris materials, debris0 to debris7, and a single white colour.
        pm.mats = Enumerable.Range(0, 8).Select(i => Mat("debris" + i)).ToArray();
        pm.colors = new[] { Color.white };
        return Engine.Prefab(g);
    }

    static GameObject TutorialPrefab()
    {
        GameObject g = Obj("TutorialWindow", null, 0, 0, true);
        TutorialWindow tw = Add<TutorialWindow>(g);
        tw.text = Label("TutorialText", g.transform);
        // Three level tips; the smashy, Dunkey and pachinko tips are separate single strings.
        tw.levelTips = new[] { "Draw a trampoline below the line", "Keep the combo going", "Redeem your achievements" };
        tw.smashyTip = "a new smashy";
        tw.dunkyTip = "Dunkey joins";
        tw.pachinkoTip = "Drop a ball for 50 coins";
        Btn("Close", g.transform, tw, "close");
        return Engine.Prefab(g);
    }

    // ---- scenes

    static void Title()
    {
        Camera();
        EnsureMusic();
        // The instance is renamed so this Find check, which looks up that exact name, can match
        // it.
        if (GameObject.Find("AudioManager") == null) UnityEngine.Object.Instantiate(AudioManagerPrefab()).name = "AudioManager";
        // The title sits at y = 2, above the bricks' row at y = 0.
        GameObject title = Obj("Title", null, 0, 2);
        Add<SpriteRenderer>(title);
        Add<AudioSource>(title);
        Add<Animation>(title);
        Collider<BoxCollider2D>(title);
        Titlepage tp = Add<Titlepage>(title);
        tp.crumble = Clip("crumble");
        tp.explosion = Particles("TitleExplosion");
        tp.music = Add<AudioSource>(Obj("TitleMusic"));
        tp.brickanim = Add<Animation>(Obj("BrickAnim"));
        tp.smashyBrick = new Sprite("smashyBrick");
        GameObject bricks = Obj("Bricks");
        for (int i = 0; i < 4; i++)
        {
            // i - 1.5 spaces the four bricks one unit apart, centred on x = 0: -1.5, -0.5, 0.5 and
            // 1.5.
            GameObject b = Obj("TitleBrick" + i, bricks.transform, i - 1.5f, 0);
            Add<DestroyBrick>(b);
            Add<BrickAnimation>(b);
            Collider<BoxCollider2D>(b);
        }
    }

    static void Worlds()
    {
        Camera();
        EnsureMusic();
        GameObject fade = Obj("Fade");
        Add<SpriteRenderer>(fade);
        Add<Fade>(fade);
        GameObject canvas = Obj("Canvas", null, 0, 0, true);
        GameObject host = Obj("ChooseWorld");
        ChooseWorld cw = Add<ChooseWorld>(host);
        GameObject slider = Obj("Slider");
        cw.slider = slider.transform;
        cw.sliderrigid = Body(slider, false, 0);
        // ChooseWorld leaves the settling on a world to the body's drag.
        cw.sliderrigid.drag = 2;
        // distanceBetween matches the world spacing below, w * 3, which puts the worlds at x = 0,
        // 3, 6 and 9 on the slider.
        cw.distanceBetween = 3;
        string[] names = { "Brick Bay", "Cactus Canyon", "Frost Peak", "Outer Space" };
        for (int w = 0; w < names.Length; w++)
        {
            GameObject world = Obj(names[w], slider.transform, w * 3, 0);
            Add<MeshRenderer>(world).materials = new[] { Mat("planet" + w) };
            Inactive(Obj("locked", world.transform));
        }
        cw.text = Label("WorldName", canvas.transform);
        cw.header = Label("WorldHeader", canvas.transform);
        cw.points = Label("WorldPoints", canvas.transform);
        cw.greyout = Mat("greyout");
        cw.title = Add<SpriteRenderer>(Obj("WorldTitle"));
        cw.button = Btn("StartButton", canvas.transform, cw, "pressButton").gameObject;
        Add<Animation>(cw.button);
        cw.relaybutton = Btn("RelayButton", canvas.transform, cw, "pressRelay").gameObject;
        Add<Animation>(cw.relaybutton);
        cw.menuScrollSFX = Clip("scroll");
        cw.buttonFX = Clip("button");
        cw.music = Clips("worldmusic", 4);
        cw.tutorialWindow = TutorialPrefab();
        Obj("Bricks");
        Obj("StarryNight");

        // The store: a buy button for each smashy that has a product.
        GameObject store = Obj("Store");
        IAPManager iap = Add<IAPManager>(store);
        // Starts at 1, so smashy 0 gets no buy button.
        for (int i = 1; i < GameManager.smashies.Length; i++)
        {
            // The copy gives each lambda its own index; capturing i would make every button see
            // the loop's final value, the smashy count.
            int id = i;
            // Spaces are removed because Run splits input on whitespace, so click can only name a
            // button whose name is one word.
            Btn("Buy" + GameManager.smashies[i].Replace(" ", ""), canvas.transform, () => iap.purchase(id));
        }
    }

    static GameObject LevelButtonPrefab(string name)
    {
        GameObject g = Obj(name, null, 0, 0, true);
        LevelButton lb = Add<LevelButton>(g);
        lb.text = Label("Number", g.transform);
        lb.text2 = Label("Name", g.transform);
        lb.challenge = Label("Challenge", g.transform);
        lb.image = Add<Image>(g);
        lb.stars = Enumerable.Range(0, 3).Select(i => Add<SpriteRenderer>(Obj("Star" + i, g.transform))).ToArray();
        Inactive(Obj("Ad", g.transform));
        // Wired like Btn, but on the root object itself rather than on a new child.
        Add<Button>(g).onClick.AddPersistentListener(lb, "OnTouch");
        return Engine.Prefab(g);
    }

    static void Menu()
    {
        Camera();
        EnsureMusic();
        GameObject host = Obj("ChooseLevel");
        ChooseLevel cl = Add<ChooseLevel>(host);
        GameObject slider = Obj("Levels", null, 0, 0, true);
        cl.slider = slider.transform;
        cl.sliderrigid = Body(slider, false, 0);
        cl.text = Label("LevelName", host.transform);
        cl.greyout = Mat("greyout");
        cl.color = new[] { new Color(0.9f, 0.4f, 0.3f), new Color(0.3f, 0.8f, 0.4f), new Color(0.4f, 0.6f, 0.9f), new Color(0.7f, 0.4f, 0.9f) };
        cl.worlds = Enumerable.Range(0, 4).Select(i => Engine.Prefab(Obj("World" + i))).ToArray();
        cl.worldSpot = Obj("WorldSpot").transform;
        cl.item = LevelButtonPrefab("Item");
        cl.longitem = LevelButtonPrefab("LongItem");
        cl.bossitem = LevelButtonPrefab("BossItem");
        cl.distanceBetween = 1.5f;
        cl.left = Add<SpriteRenderer>(Obj("Left"));
        cl.right = Add<SpriteRenderer>(Obj("Right"));
        cl.menuScrollSFX = Clip("scroll");
        cl.buttonFX = Clip("button");
        // 31 names so that index n is level n: index 0 is null and 1 to 30 read Level 1 to Level
        // 30.
        cl.names = Enumerable.Range(0, 31).Select(i => i == 0 ? null : "Level " + i).ToArray();
        // names2 and names3 hold the same array, not copies, so a change through one shows in all
        // three.
        cl.names2 = cl.names;
        cl.names3 = cl.names;
        cl.backgrounds = Enumerable.Range(0, 4).Select(i => new Sprite("background" + i)).ToArray();
        cl.bg = Add<SpriteRenderer>(Obj("Background"));
        // The first clip is the shared Music object's; EnsureMusic just above makes sure Find
        // returns an object here.
        cl.music = new[] { GameObject.Find("Music").GetComponent<AudioSource>().clip, Clip("world2"), Clip("world3"), Clip("world4") };
        Btn("Back", host.transform, cl, "BackToWorld");
    }

    static void CreditsScene()
    {
        Camera();
        GameObject host = Obj("Credits", null, 0, 0, true);
        Credits c = Add<Credits>(host);
        // Credits declares its own name field holding a GameObject, here a prefab; the Text is
        // added to that prefab after Prefab returns it.
        c.name = Engine.Prefab(Obj("CreditName", null, 0, 0, true));
        Add<Text>(c.name);
        c.steve = Obj("Steve", host.transform);
        c.text = Label("CreditsTitle", host.transform, "THE STORY");
        c.story = Label("Story", host.transform, "Steve's story");
        // ToArray gives Credits its own copy of the smashy names.
        c.smashycredits = GameManager.smashies.ToArray();
        Btn("Back", host.transform, c, "title");
    }

    static void Pachinko()
    {
        Camera();
        EnsureMusic();
        GameObject host = Obj("PachinkoManager");
        PachinkoManager pm = Add<PachinkoManager>(host);
        GameObject ball = Obj("PachinkoBall");
        Add<PachinkoBall>(ball);
        // The ball prefab falls under normal gravity, unlike the pocket and spinner below.
        Body(ball, false);
        Collider<CircleCollider2D>(ball);
        pm.ball = Engine.Prefab(ball);
        pm.audioManager = AudioManagerPrefab();
        pm.particleManager = ParticleManagerPrefab();
        pm.moneyslot = Add<Animation>(Obj("MoneySlot"));
        pm.window = Add<Animation>(Obj("Window", null, 0, 0, true));
        Label("WindowText", pm.window.transform, "50 COINS A DROP");
        pm.coins = Label("Coins", host.transform);
        pm.winbar = Inactive(Obj("WinBar"));
        pm.losebar = Inactive(Obj("LoseBar"));
        pm.flavor = Label("Flavor", host.transform);
        pm.dottedline = Obj("dottedline", null, 0, 1).transform;
        pm.trophy = Obj("Trophy").transform;
        Add<Animation>(pm.trophy.gameObject);
        pm.pachinkoMusic = Clip("pachinko");
        pm.normalMusic = Clip("music");
        pm.chaching = Clip("chaching");
        pm.winFX = Clip("win");
        pm.notifySFX = Clip("notify");
        // One cry per smashy, from cry0 upward, the same count as the pegs array at the end.
        pm.smashyCries = Clips("cry", GameManager.smashies.Length);
        pm.tutorialWindow = TutorialPrefab();
        // The Back button's object also carries the Animator the manager keeps as its button.
        pm.button = Add<Animator>(Btn("Back", host.transform, pm, "backToMenu").gameObject);

        // The board: pegs, dampers and the moving pocket with its "Smashy" slot.
        GameObject board = Obj("Board");
        for (int i = 0; i < 6; i++)
        {
            // Two rows of three: i % 3 - 1 gives columns -1, 0 and 1, scaled by 1.5, and integer i
            // / 3 gives rows 0 and 1, shifted to y = -1 and 0; peg 4 sits at (0, 0).
            GameObject peg = Obj("Peg" + i, board.transform, (i % 3 - 1) * 1.5f, i / 3 - 1f);
            peg.tag = "line";
            Collider<CircleCollider2D>(peg);
        }
        GameObject damper = Obj("Damper", board.transform, 0, -2.5f);
        damper.tag = "dampen";
        Collider<BoxCollider2D>(damper);
        GameObject pocket = Obj("SmashyPocket", board.transform, 0, -3.5f);
        pocket.layer = LayerMask.NameToLayer("brick");
        NewSmashyPocket move = Add<NewSmashyPocket>(pocket);
        move.move_dist = 2;
        move.move_speed = 4;
        Body(pocket, false, 0);
        Collider<BoxCollider2D>(pocket);
        GameObject cup = Obj("Cup", pocket.transform);
        // Only the Smashy slot is a trigger; the pocket's own box collider is solid.
        Collider<BoxCollider2D>(Obj("Smashy", cup.transform), true);
        GameObject spinner = Obj("Spinner", board.transform);
        Add<PachinkoSpin>(spinner).rotSpeed = 1;
        Body(spinner, false, 0);
        // One pegs prefab per smashy, from Pegs0 upward.
        pm.pegs = Enumerable.Range(0, GameManager.smashies.Length).Select(i => Engine.Prefab(Obj("Pegs" + i))).ToArray();
    }

    // ---- a level

    static GameObject Brick(string name, Transform parent, float x, float y)
    {
        // Every brick made here is tagged and layered brick with a box collider; a caller may
        // retag it, as Solid does with metal.
        GameObject b = Obj(name, parent, x, y);
        b.tag = "brick";
        b.layer = LayerMask.NameToLayer("brick");
        Collider<BoxCollider2D>(b);
        Add<MeshRenderer>(b);
        return b;
    }

    static GameObject Bar(string name, bool buttonOnRoot)
    {
        // buttonOnRoot puts the Button on the bar itself, otherwise on the Label child; either way
        // Label is the first child and Detail the second.
        GameObject bar = Obj(name, null, 0, 0, true);
        Add<Animator>(bar);
        if (buttonOnRoot) Add<Button>(bar);
        GameObject first = Obj("Label", bar.transform, 0, 0, true);
        Add<Text>(first);
        if (!buttonOnRoot) Add<Button>(first);
        Label("Detail", bar.transform);
        return bar;
    }

    static GameObject NextBarObject(string name, Transform parent, bool lose)
    {
        GameObject g = Obj(name, parent, 0, 0, true);
        Add<Animator>(g);
        NextBar nb = Add<NextBar>(g);
        nb.chaching = Clip("chaching");
        nb.c = Clip("lose");
        nb.next = Label("NextLabel", g.transform, "Next");
        nb.menubutton = Add<Image>(Btn("MenuButton", g.transform, nb, "menu").gameObject);
        nb.tryagain = Add<Image>(Btn("RestartButton", g.transform, nb, "restart").gameObject);
        // The lose version offers pachinko and keeps that button's Animator; the win version has a
        // Next button instead and leaves nb.pachinko unset.
        if (lose)
        {
            GameObject offer = Btn("PachinkoOffer", g.transform, nb, "loadPachinko").gameObject;
            nb.pachinko = Add<Animator>(offer);
        }
        else Btn("NextButton", g.transform, nb, "nextButton");
        return g;
    }

    static GameObject WinScreen()
    {
        GameObject root = Obj("WinScreen", null, 0, 0, true);
        EndLevelUI ui = Add<EndLevelUI>(root);
        GameObject canvas = Obj("Canvas", root.transform, 0, 0, true);
        Add<Animator>(Obj("Main", canvas.transform, 0, 0, true));
        ui.stars = Enumerable.Range(0, 3).Select(i => Add<Animator>(Obj("Star" + i, canvas.transform))).ToArray();
        ui.dials = Enumerable.Range(0, 2).Select(i => Obj("Dial" + i, canvas.transform).transform).ToArray();
        // Replay starts inactive, as do the Ace and Clutch boxes below.
        ui.replayButton = Inactive(Btn("Replay", canvas.transform, ui, "loadReplay").gameObject);
        ui.nextBar = NextBarObject("NextBar", root.transform, false);
        ui.worldbar = Engine.Prefab(Bar("WorldBar", true));
        // PlanetSpot is added to the world bar prefab after Prefab returns it.
        Obj("PlanetSpot", ui.worldbar.transform);
        ui.pachinkoBar = Engine.Prefab(Bar("PachinkoBar", false));
        ui.showAdBar = Engine.Prefab(Bar("AdBar", true));
        // The achievement bar gets its AchievementNode, four labels and image before it becomes a
        // prefab, unlike PlanetSpot above.
        GameObject cheevo = Bar("CheevoBar", true);
        AchievementNode node = Add<AchievementNode>(cheevo);
        node.value = Label("Value", cheevo.transform);
        node.name = Label("CheevoName", cheevo.transform);
        node.description = Label("Description", cheevo.transform);
        node.requirement = Label("Requirement", cheevo.transform);
        node.bg = Add<Image>(cheevo);
        ui.cheevoBar = Engine.Prefab(cheevo);
        ui.heartBar = Engine.Prefab(Bar("HeartBar", true));
        ui.challengeBar = Engine.Prefab(Bar("ChallengeBar", false));
        ui.rateBar = Engine.Prefab(Bar("RateBar", false));
        ui.MYmath = Label("MyScore", canvas.transform);
        ui.header = Label("Header", canvas.transform);
        ui.header2 = Label("Header2", canvas.transform);
        ui.ace = Label("Ace", Inactive(Obj("AceBox", canvas.transform, 0, 0, true)).transform);
        ui.clutch = Label("Clutch", Inactive(Obj("ClutchBox", canvas.transform, 0, 0, true)).transform);
        ui.pointsbar = (RectTransform)Obj("PointsBar", canvas.transform, 0, 0, true).transform;
        // One phrase each for smash3 to smash1, while smash0 is a single string rather than an
        // array.
        ui.smash3 = new[] { "SMASHING!" };
        ui.smash2 = new[] { "GREAT!" };
        ui.smash1 = new[] { "GOOD" };
        ui.smash0 = "CLEARED";
        ui.sparkle = Add<ParticleSystem>(Obj("Sparkle", canvas.transform));
        ui.loveParticle = Add<ParticleSystem>(Obj("Love", canvas.transform));
        ui.chaching = Clip("chaching");
        ui.dading = Clip("dading");
        ui.heartFX = Clip("heart");
        ui.heartblurb = Clip("heartblurb");
        ui.coinConfetti = Particles("CoinConfetti");
        return Engine.Prefab(root);
    }

    static GameObject LoseScreen()
    {
        GameObject root = NextBarObject("LoseScreen", null, true);
        // The Animator comes from NextBarObject; its events map gets the name endlevel mapped to
        // dead.
        root.GetComponent<Animator>().events["endlevel"] = "dead";
        return Engine.Prefab(root);
    }

    static GameObject TrampolinePrefab()
    {
        GameObject g = Obj("Trampoline");
        Trampoline t = Add<Trampoline>(g);
        t.anim = Add<Animation>(g);
        t.rigid = Body(g, false, 0);
        Collider<BoxCollider2D>(g);
        t.NormalVelocityMultiplier = 1.5f;
        t.NormalVelocityAdder = 2;
        GameObject fire = Obj("Fire", g.transform);
        Add<ParticleSystem>(fire);
        Obj("FireTip", fire.transform);
        t.left = Add<VolumetricLines.VolumetricLineBehavior>(Obj("Left", g.transform));
        Add<MeshRenderer>(t.left.gameObject);
        t.right = Add<VolumetricLines.VolumetricLineBehavior>(Obj("Right", g.transform));
        Add<MeshRenderer>(t.right.gameObject);
        return Engine.Prefab(g);
    }

    static void Level(string scene)
    {
        // level_2_5 splits into level, 2 and 5, so world is 2; Build only sends names starting
        // level_, so parts[1] exists, but level_ alone leaves an empty string that int.Parse
        // rejects with an exception.
        string[] parts = scene.Split('_');
        int world = int.Parse(parts[1]);
        // The level's ball is the saved smashy's.
        if (!GameManager.loaded) GameManager.Load();
        Camera();
        EnsureMusic();
        GameObject canvas = Obj("Canvas", null, 0, 0, true);

        GameObject host = Obj("LevelManager");
        LevelData data = Add<LevelData>(host);
        data.trampolines = 5;
        data.three = 3;
        data.two = 2;
        data.multiplier = 2;
        LevelManager lm = Add<LevelManager>(host);
        lm.winlui = WinScreen();
        lm.loselui = LoseScreen();
        lm.audioManager = AudioManagerPrefab();
        lm.particleManager = ParticleManagerPrefab();
        GameplayManager gm = Add<GameplayManager>(host);
        gm.multiplierText = Label("Multiplier", canvas.transform, "x1");
        gm.multiplierColor = new Color(1, 0.8f, 0);
        GameObject coin = Obj("Coin");
        coin.tag = "coin";
        Collider<CircleCollider2D>(coin, true);
        gm.coin = Engine.Prefab(coin);
        GameObject explosion = Obj("Explosion");
        Collider<CircleCollider2D>(explosion, true);
        Add<Explosion>(explosion).strength = 2;
        gm.explosion = Engine.Prefab(explosion);

        GameObject guiObj = Obj("GUI", canvas.transform, 0, 0, true);
        GUIManager gui = Add<GUIManager>(guiObj);
        // The pause window starts inactive; inside it Restart is active and Menu inactive.
        gui.pausewindow = Inactive(Obj("PauseWindow", canvas.transform, 0, 0, true));
        Label("PauseTitle", gui.pausewindow.transform, "PAUSED");
        // Resume and Pause are wired by delegate, passing false and true to the same pauseButton
        // method.
        Btn("Resume", gui.pausewindow.transform, () => gui.pauseButton(false));
        gui.pauseRESTART = Btn("PauseRestart", gui.pausewindow.transform, gui, "restart").gameObject;
        gui.pauseMENU = Inactive(Btn("PauseMenu", gui.pausewindow.transform, gui, "menu").gameObject);
        gui.tutorialWindow = TutorialPrefab();
        GameObject points = Obj("Points", null, 0, 0, true);
        Add<Animation>(points);
        Label("PointsText", points.transform);
        gui.points = Engine.Prefab(points);
        gui.coin = Label("CoinCount", canvas.transform);
        gui.trampolines = Label("TrampolineCount", canvas.transform);
        Add<Canvas>(gui.trampolines.gameObject);
        Add<Animator>(gui.trampolines.gameObject);
        gui.level = Label("LevelNumber", canvas.transform);
        gui.tutorial1 = Label("Tutorial1", canvas.transform);
        gui.tutorial2 = Label("Tutorial2", canvas.transform);
        gui.pause = Add<Toggle>(Btn("Pause", canvas.transform, () => gui.pauseButton(true)).gameObject);
        ChooseSmashy chooser = Add<ChooseSmashy>(Obj("ChooseSmashy", null, 0, 0, true));
        // One button per smashy, named by the smashy's name, and one ball prefab per smashy built
        // by BallFor, so both arrays are indexed by smashy.
        chooser.buttons = GameManager.smashies.Select(s => Btn(s, chooser.transform, null, null)).ToArray();
        chooser.balls = Enumerable.Range(0, GameManager.smashies.Length).Select(i => Engine.Prefab(BallFor(i))).ToArray();
        gui.chooseSmashy = Engine.Prefab(chooser.gameObject);
        gui.chooseSmashyButton = Btn("ChangeSmashyButton", canvas.transform, gui, "changeSmashy").gameObject;
        gui.chooseSmashyButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(2.3f, 0);
        Add<Animator>(gui.chooseSmashyButton);
        gui.menuButton = Btn("Menu", canvas.transform, gui, "menu").gameObject;
        gui.loveParticle = Add<ParticleSystem>(Obj("LoveParticle"));
        gui.notifySFX = Clip("notify");
        gui.coinAnim = Add<Animation>(Obj("CoinAnim"));
        Label("Score", canvas.transform);

        LineSpawn spawn = Add<LineSpawn>(Obj("LineSpawn"));
        spawn.trampoline = TrampolinePrefab();
        spawn.source = Add<AudioSource>(spawn.gameObject);
        spawn.slow = 0.3f;
        // Parts finds this dottedline by name in world 3, so it must exist before Parts runs,
        // which is why Parts comes last.
        Obj("dottedline", null, 0, -1);
        GameObject death = Obj("Death", null, 0, -6);
        // Death sits at y = -6, below world 2's paddle at -5.25.
        death.tag = "death";
        Collider<BoxCollider2D>(death);

        // Needs GameManager loaded, which the check at the top of this method ensures.
        BallFor(GameManager.currentSmashy);
        Bricks();
        Parts(world);
    }

    static GameObject BallFor(int smashy)
    {
        // Starts kinematic at y = 3 and tagged circle, with a separately tagged child collider;
        // its Body child becomes the Ball's cube, also kinematic.
        GameObject g = Obj("Ball", null, 0, 3);
        g.tag = "circle";
        Collider<CircleCollider2D>(g);
        Rigidbody2D rigid = Body(g, true);
        GameObject body = Obj("Body", g.transform);
        GameObject ballCollider = Obj("BallCollider", g.transform);
        ballCollider.tag = "ballcollider";
        Collider<CircleCollider2D>(ballCollider);
        Add<SmashyTouchEvent>(g);
        // Smashy 5 gets the cactus behaviour with its shard prefab, aura and sounds; every other
        // smashy gets a SmashyFire with a Flame child.
        if (smashy == 5)
        {
            SmashyCactus cactus = Add<SmashyCactus>(g);
            GameObject shard = Obj("Shard");
            Add<DestroyOnCollision>(shard);
            Body(shard, false, 0);
            Collider<CircleCollider2D>(shard, true);
            cactus.shrapnel = Engine.Prefab(shard);
            GameObject aura = Obj("Aura", g.transform);
            cactus.aura = Add<SpriteRenderer>(aura);
            Add<Animation>(aura);
            cactus.shootFX = Clips("shoot", 2);
            cactus.megaFX = Clip("mega");
        }
        else Add<SmashyFire>(g).flame = Obj("Flame", g.transform);
        // DunkeyBall must convert to Ball for this line to compile, so both get the rigid and cube
        // fields set next.
        Ball ball = smashy == 12 ? Add<DunkeyBall>(g) : Add<Ball>(g);
        ball.rigid = rigid;
        ball.cube = Body(body, true);
        return g;
    }

    static void Bricks()
    {
        Transform bricks = Obj("Bricks").transform;
        // Row y = 1 runs from x = -2 to 2: two plain bricks, then tough, gold and exploding; row y
        // = 2 holds regen, one-sided and solid.
        Add<DestroyBrick>(Brick("Brick1", bricks, -2, 1));
        Add<DestroyBrick>(Brick("Brick2", bricks, -1, 1));

        GameObject tough = Brick("Tough", bricks, 0, 1);
        ToughBrick tb = Add<ToughBrick>(tough);
        // The tough brick's own DestroyBrick starts disabled and is kept as self, while its
        // Outline child has a separate, enabled one.
        tb.self = Add<DestroyBrick>(tough);
        tb.self.enabled = false;
        tb.outline = Add<DestroyBrick>(Obj("Outline", tough.transform));

        GameObject gold = Brick("Gold", bricks, 1, 1);
        Add<GoldBrick>(gold);
        Add<DestroyBrick>(gold);

        GameObject boom = Brick("Explode", bricks, 2, 1);
        Add<ExplodeBrick>(boom);
        Add<DestroyBrick>(boom);
        Obj("Fuse", boom.transform);

        GameObject regen = Brick("Regen", bricks, -2, 2);
        Add<Animation>(regen);
        Add<RegenBrick>(regen).regenTime = 2;
        Add<DestroyBrick>(regen);

        // Breaks only when hit from below: child 2 is its lower side, child 3 its upper.
        GameObject oneSided = Brick("OneSided", bricks, 0, 2);
        Add<OneSidedBrick>(oneSided);
        Add<DestroyBrick>(oneSided);
        // Face and Edge must stay first: creation order makes them children 0 and 1, leaving Below
        // at 2 and Above at 3 as the comment above needs.
        Obj("Face", oneSided.transform);
        Obj("Edge", oneSided.transform);
        Obj("Below", oneSided.transform, 0, -0.5f);
        Obj("Above", oneSided.transform, 0, 0.5f);

        GameObject solid = Brick("Solid", bricks, 2, 2);
        // Retagged metal after Brick tagged it brick; its layer stays brick.
        solid.tag = "metal";
        Add<Solid>(solid);
        Add<DestroyBrick>(solid);
    }

    /// <summary>The level's moving parts and gadgets; world 2 adds the paddle, world 3 the launch pad and the blizzard.</summary>
    static void Parts(int world)
    {
        Transform parts = Obj("Parts").transform;
        Add<Move>(Obj("Mover", parts, 0, 4)).horizontalSpeed = 1;
        Add<MoveSwitch>(Obj("Switcher", parts, 0, 4.5f));
        Add<Rotate>(Obj("Rotator", parts, -3, 4));
        Add<RotateSimple>(Obj("Spinner", parts, 3, 4)).rotateSpeed = 5;
        Add<Spin>(Obj("Wheel", parts, 3, 3)).spin = new Vector3(0, 0, 1);
        Add<MoveSteelBrick>(Obj("SteelMover", parts, -3, 3));
        GameObject delayed = Obj("Delayed", parts, 0, 5);
        Add<Animation>(delayed);
        Add<DelayAnimation>(delayed);
        Add<StaticBatch>(Obj("Static", parts));
        Add<SpaceInvaders>(Obj("Invader", parts, 0, 5.5f));
        Add<MovePlatform>(Obj("Platform", parts, -3, -3)).speed = 1;

        for (int i = 0; i < 2; i++)
        {
            // Portal1 at x = -3 and Portal2 at x = 3, each with a trigger collider kept in
            // myCollider.
            GameObject portal = Obj("Portal" + (i + 1), parts, i == 0 ? -3 : 3, 0);
            portal.tag = "portal";
            Obj("Glow", portal.transform);
            Add<Animation>(portal);
            Add<Portal>(portal).myCollider = Collider<CircleCollider2D>(portal, true);
            portal.GetComponent<Portal>().portalbloop = Clip("bloop");
        }
        GameObject field = Obj("GravityField", parts, 0, -0.5f);
        Collider<CircleCollider2D>(field, true);
        Add<GravityField>(field).force = 2;

        GameObject receiver = Obj("SwitchDoor", parts, 0, 3.5f);
        Collider<BoxCollider2D>(receiver);
        Add<MeshRenderer>(receiver);
        Add<SwitchReceiver>(receiver);
        GameObject sw = Obj("Switch", parts, -3, 2);
        Collider<BoxCollider2D>(sw, true);
        Add<Animation>(sw);
        Add<MeshRenderer>(Obj("SwitchButton", sw.transform)).material = Mat("buttonRed");
        PressSwitch press = Add<PressSwitch>(sw);
        // The switch holds the door's object; its button child starts red, and buttonGreen is the
        // other material.
        press.switchReceiverObject = receiver;
        press.unlockTime = 4;
        press.buttonGreen = Mat("buttonGreen");

        GameObject push = Obj("Push", parts, 0, -4);
        Collider<CircleCollider2D>(push).radius = 1;
        Add<Push>(push).strength = 12;
        Collider<BoxCollider2D>(Obj("Gate", parts, 3, -1), true).gameObject.AddComponent<GateMiddle>();

        if (world == 2)
        {
            // Kinematic, so neither gravity nor collisions move it.
            GameObject paddle = Obj("Paddle", parts, 0, -5.25f);
            Add<Animation>(paddle);
            Body(paddle, true);
            Collider<BoxCollider2D>(paddle);
            Add<PaddleControl>(paddle);
        }
        if (world == 3)
        {
            GameObject pad = Obj("LaunchPad", parts, 0, -3);
            Collider<CircleCollider2D>(pad, true);
            TouchForceManager tf = Add<TouchForceManager>(pad);
            tf.touchForce = 0.05f;
            tf.strength = 8;
            tf.dottedline = GameObject.Find("dottedline").transform;
            GameObject blizzard = Obj("Blizzard", parts);
            Add<AreaEffector2D>(blizzard);
            Add<Blizzard>(blizzard).blizzard = Add<AudioSource>(blizzard);
        }
    }
}

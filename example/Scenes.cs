// The host's scenes, in place of Unity's scene files: each scene's objects, components, fields and
// items, in the order the design lists them. No game logic: what happens comes from src/.
using System;
using System.Text.RegularExpressions;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;
using C = AppController.Controllers;
using E = PhysController.Events;
using T = AppController.Triggers;

/// <summary>
/// Engine.sceneBuilder calls Build while a scene loads, and no script wakes until Build returns. So
/// every field set here after AddComponent is in place before any Awake.
/// </summary>
static class Scenes
{
    public static void Build(string scene)
    {
        // Only Level1 to Level12 match. Level0, Level13 and Level01 fail and load an empty scene,
        // and every matching level gets the same layout from Level().
        var level = Regex.Match(scene, @"^Level([1-9]|1[0-2])$");
        if (scene == "Lobby")
            Lobby();
        else if (scene == "LevsSelection")
            LevsSelection();
        else if (level.Success)
            Level();
        else if (scene == "Benchmark03")
            Benchmark03();
        else
            Console.WriteLine($"no scene {scene}: an empty scene is loaded");
    }

    /// <summary>
    /// A null parent makes a root object, which the next scene load removes. Components are added
    /// in the order given.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        foreach (var type in components)
            go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// The position is set after parenting. Positions are world positions, so the parent doesn't
    /// offset it.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, Vector3 position, params Type[] components)
    {
        var go = Obj(name, parent, components);
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Gives the TextMeshProUGUI, which is added after the listed components, not the object.
    /// </summary>
    static TextMeshProUGUI Text(string name, GameObject parent, params Type[] components) =>
        Obj(name, parent, components).AddComponent<TextMeshProUGUI>();

    /// <summary>
    /// These sounds start with playOnAwake off, so they play only when a script calls Play, unless
    /// the caller asks otherwise.
    /// </summary>
    static AudioSource Sound(string name, GameObject parent, bool playOnAwake = false)
    {
        var source = Obj(name, parent).AddComponent<AudioSource>();
        source.playOnAwake = playOnAwake;
        return source;
    }

    static GameObject Button(string name, GameObject parent, params T[] triggers) =>
        Listen(Obj(name, parent), UIController.Events.OnClick, triggers);

    /// <summary>
    /// An object already built with a UIController keeps that one instead of getting a second. Its
    /// items are replaced, so each object listens for a single event and fires the triggers in the
    /// order given.
    /// </summary>
    static GameObject Listen(GameObject go, UIController.Events listenEvent, params T[] triggers)
    {
        var controller = go.GetComponent<UIController>() ?? go.AddComponent<UIController>();
        controller.items = new[] { new UIController.Item { listenEvent = listenEvent, triggers = triggers } };
        return go;
    }

    static PhysController.Item Item(E listenEvent, C ifController, CustomAction action, params T[] triggers) =>
        new PhysController.Item { listenEvent = listenEvent, ifController = ifController, actions = new[] { action }, triggers = triggers };

    /// <summary>The object's PhysController runs its own action A on that event from that kind of object.</summary>
    static GameObject On<A>(GameObject go, E listenEvent, C ifController) where A : CustomAction
    {
        // The PhysController is found with GetComponent, which also matches a derived type. The
        // object must have one, or the assignment throws. Its items become this one item, whose
        // single action is the object's own A.
        go.GetComponent<PhysController>().items = new[] { Item(listenEvent, ifController, go.GetComponent<A>()) };
        return go;
    }

    static GameObject Prefabs()
    {
        // Prefabs is an inactive root, so everything built under it is inactive in hierarchy. Its
        // scripts don't wake or update, and GameObject.Find skips it, until a copy is made under
        // an active parent.
        var prefabs = Obj("Prefabs", null);
        prefabs.SetActive(false);
        return prefabs;
    }

    static void InitLevel(GameObject topBar)
    {
        // Controller is added before InitLevel. InitLevel's asset and top bar are set before the
        // scene's scripts wake.
        var init = Obj("InitLevel", null, typeof(Controller), typeof(InitLevel)).GetComponent<InitLevel>();
        init.appController = Host.App;
        init.topBar = topBar;
    }

    static void Lobby()
    {
        var actions = Obj("Actions", null, typeof(Controller), typeof(PlayClick), typeof(LevelSelect), typeof(NewGame),
            typeof(CheckLevels), typeof(ShowSettings), typeof(ShowNewGame));
        actions.GetComponent<PlayClick>().auS = Sound("ClickSound", actions);
        Obj("Music", null, typeof(Controller), typeof(AudioSource), typeof(PlayBGSound));
        var canvas = Obj("Canvas", null, typeof(Canvas));
        // Each Lobby button fires PlayClick first and then its own trigger.
        Button("Play", canvas, T.PlayClick, T.LevelSelect);
        actions.GetComponent<ShowNewGame>().ng = Button("NewGame", canvas, T.PlayClick, T.NewGame);
        Button("MoreLevels", canvas, T.PlayClick, T.CheckLevels);
        Button("Settings", canvas, T.PlayClick, T.ShowSettings);
        var settings = actions.GetComponent<ShowSettings>();
        settings.canvas = canvas.GetComponent<Canvas>();
        // The settings menu is built under its own inactive Prefabs root and is given the same
        // canvas the buttons sit on.
        settings.settingsMenu = SettingsMenu(Prefabs());
        // The Lobby's TopBar is an empty root that only gives InitLevel a top bar.
        InitLevel(Obj("TopBar", null));
    }

    static GameObject SettingsMenu(GameObject prefabs)
    {
        // Lobby and every level build the same settings menu, each under its own Prefabs root.
        var menu = Obj("SettingsMenu", prefabs, typeof(Controller), typeof(CloseSettings), typeof(SetSound), typeof(SoundShow), typeof(GoToCover));
        var soundShow = menu.GetComponent<SoundShow>();
        // The Sound button carries an Image and is handed to SoundShow together with the two
        // sprites. The show command prints the Image's sprite name.
        soundShow.btnSound = Listen(Obj("Sound", menu, typeof(UIController), typeof(Image)), UIController.Events.OnClick,
            T.PlayClick, T.SetSound, T.SoundShow);
        soundShow.sndOn = new Sprite { name = "sndOn" };
        soundShow.sndOff = new Sprite { name = "sndOff" };
        Button("Home", menu, T.PlayClick, T.GoToCover);
        Button("Close", menu, T.PlayClick, T.CloseSettings);
        return menu;
    }

    static void LevsSelection()
    {
        var actions = Obj("Actions", null, typeof(Controller), typeof(PlayClick), typeof(ChooseLevel), typeof(GoToCover));
        actions.GetComponent<PlayClick>().auS = Sound("ClickSound", actions);
        var canvas = Obj("Canvas", null, typeof(Canvas));
        var grid = Obj("Grid", canvas, typeof(Controller), typeof(SetLSIremsPerPage));
        // Makes six slots. Each is a clickable UIController with Button, Image, LockUnlock,
        // ShowLevel, ShowStars and ShowTimes, plus Number and Time texts, three star images and
        // two lock objects.
        for (int i = 1; i <= 6; i++)
        {
            var slot = Listen(Obj("Slot" + i, grid, typeof(UIController), typeof(UnityEngine.UI.Button), typeof(Image), typeof(LockUnlock),
                typeof(ShowLevel), typeof(ShowStars), typeof(ShowTimes)), UIController.Events.OnClick, T.PlayClick, T.ChooseLevel);
            slot.GetComponent<ShowLevel>().tx = Text("Number", slot);
            slot.GetComponent<ShowTimes>().tx = Text("Time", slot);
            var stars = Obj("Stars", slot);
            // The star group starts hidden. While it is inactive, show and GameObject.Find leave
            // out its three Star images.
            stars.SetActive(false);
            for (int s = 1; s <= 3; s++)
                Obj("Star" + s, stars, typeof(Image));
            slot.GetComponent<ShowStars>().stars = stars;
            var lockUnlock = slot.GetComponent<LockUnlock>();
            lockUnlock.lc = Obj("Lock", slot);
            lockUnlock.bgLock = Obj("LockBg", slot);
        }
        // Prev gets sign -1 and Next gets +1 in its LSPageController.
        foreach (var (name, sign) in new[] { ("Prev", -1), ("Next", 1) })
        {
            var arrow = Obj(name, canvas, typeof(LSPageController), typeof(Image), typeof(UpdateArrow));
            arrow.GetComponent<LSPageController>().sign = sign;
            // An arrow click fires PlayClick, then a trigger for each of the four slot scripts,
            // then UpdateArrow, in that order.
            Listen(arrow, UIController.Events.OnClick, T.PlayClick, T.LockUnlock, T.ShowLevel, T.ShowStars, T.ShowTimes, T.UpdateArrow);
        }
        Button("Back", canvas, T.PlayClick, T.GoToCover);
        InitLevel(Obj("TopBar", null));
    }

    static void Level()
    {
        Obj("Main Camera", null, typeof(Camera), typeof(CameraResizer));
        var background = Obj("Background", null, typeof(SpriteRenderer));
        var level = Obj("Level", null, typeof(Controller), typeof(SetBGColor), typeof(LevelStarted), typeof(AnimateStar), typeof(GameOver),
            typeof(LevelComplete), typeof(ShowSettings), typeof(PlayClick), typeof(RestartLevel), typeof(LevelSelect), typeof(CheckLevels));
        level.GetComponent<PlayClick>().auS = Sound("ClickSound", level);
        level.GetComponent<AnimateStar>().snd = Sound("StarSound", level);
        level.GetComponent<SetBGColor>().bgColor = background.GetComponent<SpriteRenderer>();
        // The Timer listens for OnTime and fires only CountTime.
        Obj("Timer", null, typeof(TimeController)).GetComponent<TimeController>().items = new[]
        {
            new TimeController.Item { listenEvent = TimeController.Events.OnTime, triggers = new[] { T.CountTime } }
        };

        var topBar = Obj("TopBar", null);
        // CountTime and ShowCurrentLevel each write to the text component of their own object.
        var time = Text("Time", topBar, typeof(Controller), typeof(CountTime));
        time.GetComponent<CountTime>().tx = time;
        var label = Text("LevelLabel", topBar, typeof(Controller), typeof(ShowCurrentLevel));
        label.GetComponent<ShowCurrentLevel>().tx = label;
        var slots = Obj("StarSlots", topBar);
        for (int i = 1; i <= 3; i++)
            Obj("Slot" + i, slots, new Vector3(i, 9, 0), typeof(Controller), typeof(StarTaken), typeof(Image));
        level.GetComponent<AnimateStar>().stars = slots;
        Button("Pause", topBar, T.PlayClick, T.ShowSettings);
        // TapToStart is a root text that LevelStarted is handed as tp.
        var tapToStart = Text("TapToStart", null);
        tapToStart.text = "TAP TO START";
        level.GetComponent<LevelStarted>().tp = tapToStart.gameObject;
        // Screen fires on pointer down, so a tap on it runs LevelStarted, JumpPlayerBall and
        // JumpBall, in that order, before any click handler.
        Listen(Obj("Screen", null), UIController.Events.OnDown, T.LevelStarted, T.JumpPlayerBall, T.JumpBall);

        var ball = Obj("Ball", null, typeof(PlayerBallController), typeof(JumpPlayerBall), typeof(RechargeJumpBall), typeof(LimitSpeed),
            typeof(Rigidbody2D), typeof(Collider2D));
        ball.GetComponent<JumpPlayerBall>().snd = Sound("JumpSound", ball);
        // The player ball starts spinning at -180, the spin that show prints.
        ball.GetComponent<Rigidbody2D>().angularVelocity = -180;
        // The first item, for OnCollisionEnter2D with C.None, runs the ball's own RechargeJumpBall
        // and fires Magnetize. The other two have no action: a DeadZone trigger fires GameOver and
        // an EndZone trigger fires LevelComplete.
        ball.GetComponent<PlayerBallController>().items = new[]
        {
            Item(E.OnCollisionEnter2D, C.None, ball.GetComponent<RechargeJumpBall>(), T.Magnetize),
            Item(E.OnTriggerEnter2D, C.DeadZoneController, null, T.GameOver),
            Item(E.OnTriggerEnter2D, C.EndZoneController, null, T.LevelComplete),
        };
        // Ball2, at x -3, is the second ball. It has JumpBall instead of JumpPlayerBall, and on a
        // collision it runs its own RechargeJumpBall.
        On<RechargeJumpBall>(Obj("Ball2", null, new Vector3(-3, 0, 0), typeof(BallController), typeof(JumpBall), typeof(RechargeJumpBall),
            typeof(Rigidbody2D), typeof(Collider2D)), E.OnCollisionEnter2D, C.None);
        // The platform has a collider and no scripts, so a contact with it reaches only the other
        // object's scripts.
        Obj("Platform", null, new Vector3(0, -1, 0), typeof(Collider2D));
        // Bumper, like Vaporizer below, acts only on collisions from an object of kind
        // PlayerBallController.
        On<ReverseAngularVelocity>(Obj("Bumper", null, new Vector3(8, 0, 0), typeof(PhysController), typeof(ReverseAngularVelocity),
            typeof(Collider2D)), E.OnCollisionEnter2D, C.PlayerBallController);
        Obj("Magnet", null, new Vector3(6, 3, 0), typeof(Controller), typeof(Magnetize));
        Obj("Elevator", null, new Vector3(12, 0, 0), typeof(Elevator), typeof(Collider2D));
        Obj("Transporter", null, new Vector3(16, 2, 0), typeof(Transporter), typeof(Collider2D));
        Obj("Rotator", null, new Vector3(20, 2, 0), typeof(Rotator), typeof(Collider2D));
        On<Vaporize>(Obj("Vaporizer", null, new Vector3(24, 0, 0), typeof(PhysController), typeof(Vaporize), typeof(SpriteRenderer),
            typeof(Collider2D)), E.OnCollisionEnter2D, C.PlayerBallController);
        var stars = Obj("Stars", null);
        // Stars sit at x 10, 20 and 30, at y 3. Each runs its own PickupStar on a trigger from the
        // player ball.
        for (int i = 1; i <= 3; i++)
            On<PickupStar>(Obj("Star" + i, stars, new Vector3(10 * i, 3, 0), typeof(PhysController), typeof(PickupStar), typeof(StarInit),
                typeof(Animator), typeof(Collider2D)), E.OnTriggerEnter2D, C.PlayerBallController);
        var savePoints = Obj("SavePoints", null);
        // Save points sit at x 8, 18 and 28, each two units before a star.
        for (int i = 1; i <= 3; i++)
            Obj("SavePoint" + i, savePoints, new Vector3(10 * i - 2, 0, 0), typeof(Controller), typeof(SavePoint));
        // DeadZone is at y -10 and EndZone at x 40.
        Obj("DeadZone", null, new Vector3(0, -10, 0), typeof(DeadZoneController), typeof(Collider2D));
        Obj("EndZone", null, new Vector3(40, 0, 0), typeof(EndZoneController), typeof(Collider2D));

        var canvas = Obj("Canvas", null, typeof(Canvas)).GetComponent<Canvas>();
        var prefabs = Prefabs();
        var gameOver = level.GetComponent<GameOver>();
        // Both panels are built under one inactive Prefabs root and are handed, with the canvas,
        // to GameOver and LevelComplete.
        gameOver.gameOver = GameOverPanel(prefabs);
        gameOver.canvas = canvas;
        var complete = level.GetComponent<LevelComplete>();
        complete.levelComplete = LevelCompletePanel(prefabs);
        // LevelComplete also gets the game-over panel, the same object that GameOver holds.
        complete.gameOver = gameOver.gameOver;
        complete.canvas = canvas;
        var settings = level.GetComponent<ShowSettings>();
        settings.settingsMenu = SettingsMenu(prefabs);
        settings.canvas = canvas;
        InitLevel(topBar);
    }

    static Animator Title(GameObject panel) => Obj("Title", panel, typeof(Animator)).GetComponent<Animator>();

    static GameObject GameOverPanel(GameObject prefabs)
    {
        var panel = Obj("GameOverPanel", prefabs, typeof(LevelCompleteController), typeof(Counter), typeof(Show), typeof(Hide), typeof(WatchVideo));
        panel.GetComponent<LevelCompleteController>().titleAnimator = Title(panel);
        var counter = panel.GetComponent<Counter>();
        // Counter, Show and Hide all get a delay of 3. Show and Hide also run on init, Show on the
        // Restart button and Hide on the Video button.
        counter.delay = 3;
        counter.tx = Text("CounterText", panel);
        counter.btn = Button("Video", panel, T.PlayClick, T.WatchVideo);
        counter.restart = Button("Restart", panel, T.PlayClick, T.RestartLevel);
        Button("Levels", panel, T.PlayClick, T.LevelSelect);
        var show = panel.GetComponent<Show>();
        show.delay = 3;
        show.executeOnInit = true;
        show.gm = counter.restart;
        var hide = panel.GetComponent<Hide>();
        hide.delay = 3;
        hide.executeOnInit = true;
        hide.gm = counter.btn;
        var video = panel.GetComponent<WatchVideo>();
        // Loading and Failed are empty children that WatchVideo is handed.
        video.loading = Obj("Loading", panel);
        video.failed = Obj("Failed", panel);
        return panel;
    }

    static GameObject LevelCompletePanel(GameObject prefabs)
    {
        var panel = Obj("LevelCompletePanel", prefabs, typeof(LevelCompleteController), typeof(CompleteSound), typeof(ShowStarsComplete),
            typeof(ShowTimeComplete), typeof(CheckNextLevel));
        panel.GetComponent<LevelCompleteController>().titleAnimator = Title(panel);
        var stars = Obj("Stars", panel);
        // Three plain Star children under a Stars group, for ShowStarsComplete.
        for (int i = 1; i <= 3; i++)
            Obj("Star" + i, stars);
        panel.GetComponent<ShowStarsComplete>().stars = stars;
        panel.GetComponent<ShowTimeComplete>().tx = Text("TimeText", panel);
        var next = panel.GetComponent<CheckNextLevel>();
        // Next fires LevelSelect and is CheckNextLevel's btnVideo. NewLevels fires CheckLevels.
        next.btnVideo = Button("Next", panel, T.PlayClick, T.LevelSelect);
        next.btnNewLevels = Button("NewLevels", panel, T.PlayClick, T.CheckLevels);
        Button("Restart", panel, T.PlayClick, T.RestartLevel);
        var sound = panel.GetComponent<CompleteSound>();
        // Both sounds play on awake but start disabled. Here an AudioSource plays only when
        // enabled turns from false to true on an object active in hierarchy, so enabling one is
        // what plays it.
        sound.sndStars = Sound("StarsSound", panel, true);
        sound.snd = Sound("DoneSound", panel, true);
        sound.sndStars.enabled = sound.snd.enabled = false;
        return panel;
    }

    static void Benchmark03()
    {
        // Makes two Benchmark03 objects: one with default fields, and one with SpawnType 1 and a
        // font whose material is set.
        Obj("Benchmark", null, typeof(Benchmark03));
        var legacy = Obj("Benchmark Legacy", null, typeof(Benchmark03)).GetComponent<Benchmark03>();
        legacy.SpawnType = 1;
        // The material is set, so reading TheFont.material gives an object rather than null.
        legacy.TheFont = new Font { material = new Material() };
    }
}

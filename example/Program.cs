// The game's start. It plays the host's part: it builds the two scenes as their scene files would
// hold them, loads the menu, and then reads one command a line from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Both scene builders are registered before any load, since Host.Load finds a level by its
// registered name; the arguments are applied on every menu load.
Scenes.Register(args);
Host.Load("acc_mainMenuScene");
string line;
while (!Host.quit && (line = Console.ReadLine()) != null) Scenes.Command(line);

public static class Scenes
{
    /// <summary>Both scenes in build order: the menu is level 0, the game level 1.</summary>
    public static void Register(string[] settings)
    {
        // The lambda captures settings, so each menu load writes the same key=value arguments into
        // a fresh AppStoreSettings.
        Host.AddScene("acc_mainMenuScene", () => MainMenuScene(settings));
        Host.AddScene("acc_mainGameScene", MainGameScene);
    }

    static void MainMenuScene(string[] settings)
    {
        MainCamera();
        new GameObject("MainMenu").AddComponent<MainMenu>();
        // The store settings' inspector values come from the command line as key=value.
        var storeSettings = new GameObject("AppStoreSettings").AddComponent<AppStoreSettings>();
        // A count of 2 keeps later '=' signs in the value: "a=b=c" gives key "a" and value "b=c".
        // Each argument must contain '=' and name a public field.
        foreach (var setting in settings.Select(s => s.Split('=', 2)))
        {
            var field = typeof(AppStoreSettings).GetField(setting[0]);
            // The AppStores field is parsed by its exact enum name, and every other field takes
            // the raw string. Host.loading is true during this build, so Awake runs after it and
            // sees these values.
            field.SetValue(storeSettings, field.FieldType == typeof(AppStores) ? Enum.Parse<AppStores>(setting[1]) : setting[1]);
        }
        new GameObject("ChartboostPersistentObject").AddComponent<ChartboostPersistentObject>();
    }

    static void MainGameScene()
    {
        MainCamera();
        var leftPlayer = Make("LeftPlayer", -3, -2);
        leftPlayer.tag = "Player";
        leftPlayer.AddComponent<Animator>();
        leftPlayer.AddComponent<LeftPlayerScript>();
        // The left head's component is kept because the pre-game popup is wired to it below.
        var leftPlayerHead = Make("LeftPlayerHead", -3, -1, leftPlayer).AddComponent<LeftPlayerHeadScript>();
        var rightPlayer = Make("RightPlayer", 3, -2);
        rightPlayer.tag = "Player";
        rightPlayer.AddComponent<Animator>();
        rightPlayer.AddComponent<RightPlayerScript>();
        Make("RightPlayerHead", 3, -1, rightPlayer).AddComponent<RightPlayerHeadScript>();

        var tapDetectionBoxes = Make("TapDetectionBoxes", 0, 0);
        // Each box is 10 by 8 and centred at x = -5 or 5, so together they cover x from -10 to 10
        // and y from -4 to 4, split at x = 0.
        Make("LeftTapDetectionBox", -5, 0, tapDetectionBoxes).AddComponent<BoxCollider>().size = new Vector3(10, 8, 1);
        Make("RightTapDetectionBox", 5, 0, tapDetectionBoxes).AddComponent<BoxCollider>().size = new Vector3(10, 8, 1);

        var sounds = Make("Sounds", 0, 0).AddComponent<Sounds>();
        sounds.blastSound = Make("BlastSound", 0, 0, sounds.gameObject).AddComponent<AudioSource>();
        sounds.hitSound = Make("HitSound", 0, 0, sounds.gameObject).AddComponent<AudioSource>();

        var mainGame = Make("MainGame", 0, 0).AddComponent<MainGame>();
        mainGame.scoreInGame3DText = Make("ScoreText", -4, 4, mainGame.gameObject).AddComponent<TextMesh>();
        mainGame.bestScoreGUI3DText = Make("BestText", 0, 4, mainGame.gameObject).AddComponent<TextMesh>();
        mainGame.misses3DText = Make("MissesText", 4, 4, mainGame.gameObject).AddComponent<TextMesh>();
        mainGame.PostGamePopUp = Make("PostGamePopUp", 0, -3);
        string[] buttons = { "playAgainButton", "moreGamesButton", "leaderboardsButton", "rateGameButton", "mainMenuButton" };
        for (int i = 0; i < buttons.Length; i++)
        {
            // In front of the tap boxes (smaller z), so a tap on a button hits the button.
            var button = Make(buttons[i], -4 + 2 * i, -3, mainGame.PostGamePopUp);
            // position is a public field, so its z can be set in place.
            button.transform.position.z = -1;
            // Centres 2 apart (x = -4, -2, 0, 2, 4) and a width of 1.5 leave a 0.5 gap between
            // neighbouring buttons.
            button.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1, 1);
        }
        mainGame.ball = Ball("Ball2");
        mainGame.ballSpanningLocation = new Vector3(3, 0, 0);

        Make("Enemy", 0, -5).AddComponent<EnemyScript>().sounds = sounds;
        var preGamePopup = Make("PreGamePopup", 0, 6).AddComponent<PreGamePopupScript>();
        preGamePopup.ball = Ball("Ball");
        preGamePopup.ballSpanningLocation = new Vector3(-3, 0, 0);
        preGamePopup.leftPlayerHeadScript = leftPlayerHead;
        Make("ScorePickup", 0, 2).AddComponent<ScoreScript>();
        new GameObject("ChartboostPersistentObject").AddComponent<ChartboostPersistentObject>();

        // The pillar is built out of the scene, and each copy made from it clones every component,
        // the pillar script included.
        var shurikenPillar = Host.Prefab("ShurikenPillar");
        shurikenPillar.AddComponent<shurikeniPillarsScript>();
        Make("ShurikenSpawner", 10, 0).AddComponent<shurikenSpannerScript>().gameObjectToBeInstantiated = shurikenPillar;
    }

    /// <summary>
    /// The MainCamera tag is what Camera.main looks up.
    /// </summary>
    static void MainCamera() => new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        // The parent link only carries visibility and removal to the child; the child's position
        // stays the world point given here.
        made.transform.parent = parent?.transform;
        return made;
    }

    static GameObject Ball(string tag)
    {
        var ball = Host.Prefab(tag);
        // The ball is kept out of the scene, so no object matches "Ball" by name; clones keep this
        // tag, so "hit Ball Enemy" reaches the spawned ball.
        ball.tag = tag;
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<BallScript>();
        return ball;
    }

    /// <summary>One typed command: tap NAME, click [NAME], back, wait SECONDS, hit A B, pass A B. A name may be a tag.</summary>
    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "wait")
        {
            // Seconds become frames at 60 per second: "wait 0.5" runs 30 frames and "wait 1.9"
            // runs 114. The loop stops early on quit.
            for (int frames = (int) Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); frames > 0 && !Host.quit; frames--) Host.Step();
            return;
        }
        // Each word is tried first as an active object's name, then as an active object's tag.
        var named = words.Skip(1).Select(name => GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name)).ToList();
        // named is offset by one from words, hence the + 1; no frame runs.
        if (named.Contains(null)) { Host.Print("nothing is named " + words[named.IndexOf(null) + 1]); return; }
        switch (words[0])
        {
            case "tap": Host.Tap(named[0].transform.position); break;
            case "click": Host.Click(named.Count > 0 ? named[0].transform.position : new Vector3()); break;
            case "back": Host.Back(); break;
            case "hit": Host.Collide(named[0], named[1]); break;
            case "pass": Host.Trigger(named[0], named[1]); break;
            // An unknown command returns before Step, so no frame passes; a known one runs exactly
            // one frame, whose Update sees the input before Step clears it.
            default: Host.Print("unknown command " + words[0]); return;
        }
        Host.Step();
    }
}

// The scene that Unity would load, built in code: the objects and prefabs that the game's scripts expect,
// with blank art and sound, and the typed commands that play it through the stand-in's frame loop. The
// start and the tests both use it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameScene
{
    // A fresh scene with PlayerPrefs kept in prefsPath; its first frame shows the main menu.
    public GameScene(string prefsPath, int seed)
    {
        // Must come first: it empties the object list and the pending destroys, invokes and
        // coroutines, so anything made before it would vanish. It also seeds Random, so the same
        // seed and commands replay the same random draws, and it loads PlayerPrefs from prefsPath.
        Engine.Reset(prefsPath, seed);
        GameObject sound = new GameObject("SoundHandler");
        SoundHandler soundHandler = sound.AddComponent<SoundHandler>();
        // Each clip is a blank object that carries only its name, which is what the stub's
        // AudioSource prints when it plays a clip.
        soundHandler._audMainMenuBGM = Blank<AudioClip>("MainMenuBGM");
        soundHandler._audGameplayBGM = Blank<AudioClip>("GameplayBGM");
        soundHandler._audShoot = Blank<AudioClip>("Shoot");
        soundHandler._audClick = Blank<AudioClip>("Click");
        soundHandler._audPowerUp = Blank<AudioClip>("PowerUp");
        soundHandler._audBlast = Blank<AudioClip>("Blast");
        sound.AddComponent<AudioSource>();

        // Camera.main looks for this tag, so it returns this camera once the Camera component
        // added on the next line is there and enabled.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CamaraFollowing>();
        // The stub's Skybox starts with a null material, so it is given a blank one here.
        camera.AddComponent<Skybox>().material = new Material();
        // Left untagged, so Camera.main never picks it over the main camera.
        new GameObject("HUDCam").AddComponent<Camera>();

        // Gameplay() returns a prefab, which is kept out of the scene, so none of the gameplay
        // scripts run until something instantiates it.
        new GameObject("GameManager").AddComponent<GameManager>()._goGamePlayHandler = Gameplay();
        // The screens are prefabs too. UIHandler.ShowScreen instantiates the one whose name
        // matches the name it is given, so these seven names must stay distinct.
        new GameObject("UIHandler").AddComponent<UIHandler>()._goScreens = new[] { MenuScreen(), HudScreen(), PauseMenu(), SettingsScreen(), ShopScreen(), ContinueScreen(), GameOverScreen() };
        // This first frame calls UIHandler's Start, which sets UIHandler.mUIHandler and
        // instantiates MainMenu, so CurrentScreen is set by the time the constructor returns.
        Engine.Frame();
    }

    /// <summary>
    /// Read through the static UIHandler.mUIHandler, which the newest UIHandler's Start sets, so it
    /// follows the latest scene once that scene's first frame has run.
    /// </summary>
    public GameObject CurrentScreen => UIHandler.mUIHandler.GetCurrentScreen();

    // A button's name, "key Escape", "key space", "tilt X", "mouse X", "mouse up", "touch X", "touch up", or a number of frames.
    public void Command(string line)
    {
        // Splitting drops repeated spaces, so "mouse   0.5" reads the same as "mouse 0.5". A blank
        // line does nothing and lets no frame pass.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // This is the second word, or empty when there is none. Key names parse without regard to
        // case, and a pressed key reads as down only during the next frame that runs, so "key
        // Escape" needs a frame count after it to take effect.
        string value = words.Length > 1 ? words[1] : "";
        // A leading number is a count of frames, and it is checked before button names. For
        // example, "60" runs one second of game time at timeScale 1, because each frame adds
        // timeScale/60 s. The loop stops early if the game calls Application.Quit, and zero or a
        // negative count runs no frames.
        if (int.TryParse(words[0], out int frames))
        {
            for (int i = 0; i < frames && !Engine.quit; i++)
                Engine.Frame();
        }
        else if (words[0] == "key")
            Input.Press(Enum.Parse<KeyCode>(value, true));
        else if (words[0] == "tilt")
            Input.acceleration = new Vector3(Number(value), 0, 0);
        else if (words[0] == "mouse")
        {
            // Any value other than "up" holds the left button down at that x. "mouse up" releases
            // it and leaves the last position as it was.
            Input.mouseButton = value != "up";
            if (Input.mouseButton)
                Input.mousePosition = new Vector3(Number(value), 0, 0);
        }
        else if (words[0] == "touch")
            Input.finger = value == "up" ? null : Number(value);
        else
            Click(words[0]);
    }

    // Clicks the button on the screen shown, as its wiring in Unity does, and lets a frame pass.
    void Click(string name)
    {
        // Only active direct children of the shown screen that have a Button are searched. So
        // Restart, which is on both PauseScreen and GameOver, never clashes with itself.
        GameObject button = Children(CurrentScreen).FirstOrDefault(go => go.name == name && go.activeInHierarchy && go.GetComponent<Button>());
        if (button == null)
            Console.WriteLine("There is no button " + name + " here.");
        else if (!button.GetComponent<Button>().interactable)
            Console.WriteLine(name + " can't be clicked now.");
        else
        {
            // The screen's scripts get the click through SendMessage with the button object, not
            // through a Button listener. One frame then passes, so every click also moves game
            // time on by timeScale/60 s.
            CurrentScreen.SendMessage("OnBtnClicked", button);
            Engine.Frame();
        }
    }

    public string Status()
    {
        // The shown screen is a clone made by Instantiate, so the suffix is dropped to print the
        // prefab's name.
        string status = CurrentScreen.name.Replace("(Clone)", "");
        // Adds each active Text child of the screen, in child order, as " | name: text".
        foreach (GameObject go in Children(CurrentScreen).Where(go => go.activeInHierarchy && go.GetComponent<Text>()))
            status += " | " + go.name + ": " + go.GetComponent<Text>().text;
        // Only the instantiated jet carries this name, so the jet fields appear only once the
        // player prefab has been instantiated.
        GameObject player = GameObject.Find("Player(Clone)");
        if (player)
            status += FormattableString.Invariant($" | jet at {player.transform.position}, heading {player.transform.eulerAngles.y:F0}, roll {player.transform.eulerAngles.z:F0}");
        GameplayHUD hud = CurrentScreen.GetComponent<GameplayHUD>();
        // Fuel shows only while the HUD is the shown screen. It is read from the fill of the
        // FuelBar image, which starts at 1.
        if (hud)
            status += FormattableString.Invariant($" | fuel {hud._goFuelProgressBar.GetComponent<Image>().fillAmount:F2}");
        GameObject enemies = GameObject.Find("EnemyManager(Clone)");
        if (enemies)
            status += " | obstacles " + Children(enemies).Count();
        return status;
    }

    /// <summary>
    /// Iterating a Transform yields its direct children only, so grandchildren are never returned.
    /// </summary>
    public static IEnumerable<GameObject> Children(GameObject go) => go.transform.Cast<Transform>().Select(child => child.gameObject);

    /// <summary>
    /// Uses the invariant culture, so "0.5" reads the same under any locale. Text that is not a
    /// number throws a FormatException, which the start catches and reports.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static T Blank<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>
    /// Parenting through transform.parent makes the new object move with its parent and count among
    /// Children(parent).
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Each Shape gets its own Material, so a change to one part's material leaves the other parts
    /// alone.
    /// </summary>
    static GameObject Shape(GameObject parent, string name)
    {
        GameObject shape = Child(parent, name);
        shape.AddComponent<MeshRenderer>().material = new Material();
        return shape;
    }

    /// <summary>
    /// Builds the prefab that GameManager holds: the handler with its player, land and obstacle
    /// prefabs. Going by the texture names, the three per-land arrays share one index: 0 for ocean,
    /// 1 for desert and 2 for forest.
    /// </summary>
    static GameObject Gameplay()
    {
        GameObject gameplay = Engine.Prefab(new GameObject("GamePlayHandler"));
        GamePlayHandler handler = gameplay.AddComponent<GamePlayHandler>();
        handler._goPlayer = Player();
        handler._goPlane = Engine.Prefab(new GameObject("Land"));
        // The land sits two units under the jet's starting height of y -1. planetransfer then
        // moves the land in x and z only, so this height stays.
        handler._goPlane.transform.position = new Vector3(0, -3, 0);
        handler._goPlane.AddComponent<MeshRenderer>().material = new Material();
        handler._goEnemyManager = EnemyManager();
        handler._texLand = new[] { Blank<Texture>("OceanLand"), Blank<Texture>("DesertLand"), Blank<Texture>("ForestLand") };
        handler._colorFog = new[] { new Color(0.6f, 0.8f, 1), new Color(1, 0.9f, 0.6f), new Color(0.6f, 0.8f, 0.6f) };
        handler._skyBoxColor = new[] { new Color(0.3f, 0.6f, 1), new Color(1, 0.8f, 0.5f), new Color(0.5f, 0.7f, 0.5f) };
        return gameplay;
    }

    // On the runway at y -1, far enough before z 0 for the camera's orbit of the jet to end before the runway goes.
    static GameObject Player()
    {
        GameObject player = Engine.Prefab(new GameObject("Player") { tag = "Player" });
        player.transform.position = new Vector3(0, -1, -5);
        // Without this the jet would fall, since Engine.Reset sets gravity to -9.81 on y.
        player.AddComponent<Rigidbody>().useGravity = false;
        // A 2 by 1 by 2 box, small beside the 6-wide pickups and obstacles.
        player.AddComponent<Collider>().size = new Vector3(2, 1, 2);
        PlayerMove move = player.AddComponent<PlayerMove>();
        move._fSpeed = 60;
        move.tiltAngleZ = 30;
        move.tiltAngleY = 20;
        move.smooth = 1;
        move._goRunway = Engine.Prefab(new GameObject("Runway"));
        move._goJetExplosion = Engine.Prefab(new GameObject("JetExplosion"));
        // Four jet models, made as children of the player and all hidden here.
        move._goJetArray = Enumerable.Range(0, 4).Select(i => Shape(player, "Jet" + i)).ToArray();
        foreach (GameObject jet in move._goJetArray)
            jet.SetActive(false);
        Shooting shooting = player.AddComponent<Shooting>();
        shooting.Missileprefab = Missile("Missile1");
        shooting.Missileprefab2 = Missile("Missile2");
        GameObject[] rockets = Enumerable.Range(1, 4).Select(i => Shape(player, "Rocket" + i)).ToArray();
        // Places the four rockets at x -1.5, -0.5, 0.5 and 1.5, spread evenly around the jet's
        // centre and 0.2 below it.
        for (int i = 0; i < 4; i++)
            rockets[i].transform.localPosition = new Vector3(i - 1.5f, -0.2f, 0);
        shooting.Rocket1 = rockets[0];
        shooting.Rocket2 = rockets[1];
        shooting.Rocket3 = rockets[2];
        shooting.Rocket4 = rockets[3];
        PowerUpeffect effect = player.AddComponent<PowerUpeffect>();
        effect._goPowerUp = FuelPickup();
        // Going by the tags, _goPowerUp holds the fuel pickup and _goFuel holds the missile
        // pickup. Both use the same 6-unit box.
        effect._goFuel = Engine.Prefab(new GameObject("MissilePickup") { tag = "PowerUpMissile" });
        effect._goFuel.AddComponent<Collider>().size = new Vector3(6, 6, 6);
        effect._goFuel.AddComponent<RotationScript>()._vRotAngle = new Vector3(0, 2, 0);
        effect._goPowerupExp = Engine.Prefab(new GameObject("PowerUpExplosion"));
        player.AddComponent<ScoreHandler>();
        player.AddComponent<planetransfer>();
        return player;
    }

    static GameObject FuelPickup()
    {
        GameObject fuel = Engine.Prefab(new GameObject("FuelPickup") { tag = "PowerUpFuel" });
        fuel.AddComponent<Collider>().size = new Vector3(6, 6, 6);
        PowerUp powerUp = fuel.AddComponent<PowerUp>();
        powerUp._goRing1 = Shape(fuel, "Ring1");
        powerUp._goRing2 = Shape(fuel, "Ring2");
        powerUp._goGasCylinder = Shape(fuel, "GasCylinder");
        powerUp._colorArray = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(1, 1, 0) };
        return fuel;
    }

    static GameObject Missile(string name)
    {
        // Each missile prefab carries BulletDestroy, a box that is longer along z than across, and
        // a Body shape that holds its renderer.
        GameObject missile = Engine.Prefab(new GameObject(name));
        missile.AddComponent<BulletDestroy>();
        missile.AddComponent<Collider>().size = new Vector3(1, 1, 3);
        Shape(missile, "Body");
        return missile;
    }

    static GameObject EnemyManager()
    {
        GameObject manager = Engine.Prefab(new GameObject("EnemyManager"));
        Enemymanager enemies = manager.AddComponent<Enemymanager>();
        // Both arrays follow the land index. Only the ocean entry, Ship or Boat, gets the floating
        // parts.
        enemies.enemies1 = new[] { Obstacle("Ship", true), Obstacle("Cactus", false), Obstacle("Tree", false) };
        enemies.enemies2 = new[] { Obstacle("Boat", true), Obstacle("Rock", false), Obstacle("Pine", false) };
        return manager;
    }

    static GameObject Obstacle(string name, bool bFloats)
    {
        GameObject obstacle = Engine.Prefab(new GameObject(name) { tag = "Obstacle" });
        obstacle.AddComponent<EnemyBehaviour>();
        obstacle.AddComponent<MeshRenderer>().material = new Material();
        // Tall enough to meet the jet at every spawn height, from y -10 to 32.
        obstacle.AddComponent<Collider>().size = new Vector3(6, 70, 6);
        // Floating obstacles get a Rigidbody alongside FloatingEffect.
        if (bFloats)
        {
            obstacle.AddComponent<Rigidbody>();
            obstacle.AddComponent<FloatingEffect>();
        }
        return obstacle;
    }

    /// <summary>
    /// Each button becomes a child with a Button component, in the order given. That order decides
    /// which button Click finds first and where each one prints among the children.
    /// </summary>
    static GameObject NewScreen(string name, params string[] buttons)
    {
        GameObject screen = Engine.Prefab(new GameObject(name));
        screen.AddComponent<Canvas>();
        foreach (string button in buttons)
            Child(screen, button).AddComponent<Button>();
        return screen;
    }

    /// <summary>
    /// LINQ's First throws if the screen has no child of that name, so a misspelt name fails while
    /// the scene is being built.
    /// </summary>
    static GameObject Named(GameObject screen, string name) => Children(screen).First(go => go.name == name);

    /// <summary>
    /// The text starts empty unless one is given.
    /// </summary>
    static GameObject Label(GameObject screen, string name, string text = "")
    {
        GameObject label = Child(screen, name);
        label.AddComponent<Text>().text = text;
        return label;
    }

    static GameObject Picture(GameObject screen, string name)
    {
        GameObject picture = Child(screen, name);
        picture.AddComponent<Image>();
        return picture;
    }

    static GameObject MenuScreen()
    {
        // Shop and Buy are separate buttons, and Buy is also handed to MainMenu as _goBuyBtn.
        GameObject screen = NewScreen("MainMenu", "Ocean", "Desert", "Forest", "Settings", "LeaderBoard", "MoreGames", "LeftArrow", "RightArrow", "Shop", "Buy");
        MainMenu menu = screen.AddComponent<MainMenu>();
        menu._goBuyBtn = Named(screen, "Buy");
        menu._goLock = Child(screen, "Lock");
        menu._goMoneyIcon = Child(screen, "MoneyIcon");
        menu._goMoneyText = Label(screen, "Price");
        menu._goCoinText = Label(screen, "Coins");
        // The menu jets start at scale zero.
        menu._goJetArray = Enumerable.Range(0, 4).Select(i => Shape(screen, "Jet" + i)).ToArray();
        foreach (GameObject jet in menu._goJetArray)
            jet.transform.localScale = Vector3.zero;
        return screen;
    }

    static GameObject HudScreen()
    {
        GameObject screen = NewScreen("GameplayHUD", "Pause", "Missile", "SoundOn", "SoundOff");
        GameplayHUD hud = screen.AddComponent<GameplayHUD>();
        hud._goPauseBtn = Named(screen, "Pause");
        hud._goSoundOn = Named(screen, "SoundOn");
        hud._goSoundOff = Named(screen, "SoundOff");
        hud._goScore = Label(screen, "Score");
        hud._goFuelProgressBar = Picture(screen, "FuelBar");
        return screen;
    }

    static GameObject PauseMenu()
    {
        GameObject screen = NewScreen("PauseScreen", "Resume", "Restart", "Menu", "Settings", "MoreGames");
        screen.AddComponent<PauseScreen>();
        return screen;
    }

    static GameObject SettingsScreen()
    {
        GameObject screen = NewScreen("Settings", "SfxBtn", "MusicBtn", "Controls", "Back");
        Settings settings = screen.AddComponent<Settings>();
        settings._goSfxBar = Child(screen, "SfxBar");
        settings._goMusicBar = Child(screen, "MusicBar");
        settings._goControlImg = Picture(screen, "ControlImage");
        // One sprite per control image, in the order Tilt, Touch, Drag.
        settings._imgControl = new[] { Blank<Sprite>("Tilt"), Blank<Sprite>("Touch"), Blank<Sprite>("Drag") };
        return screen;
    }

    static GameObject ShopScreen()
    {
        GameObject screen = NewScreen("Shop", "Buy1", "Buy2", "Buy3", "Buy4", "Buy5", "Buy6", "Back");
        Shop shop = screen.AddComponent<Shop>();
        shop._goCoinText = Label(screen, "Coins");
        // The only label on these screens that gets fixed text.
        shop._goRemoveAds = Label(screen, "RemoveAds", "Any pack also removes the ads");
        return screen;
    }

    static GameObject ContinueScreen()
    {
        GameObject screen = NewScreen("Continue", "Yes", "No", "Shop");
        Continue goOn = screen.AddComponent<Continue>();
        goOn._goContinueTxt = Label(screen, "Question");
        goOn._goCoinText = Label(screen, "Coins");
        return screen;
    }

    static GameObject GameOverScreen()
    {
        GameObject screen = NewScreen("GameOver", "Restart", "Menu");
        GameOver gameOver = screen.AddComponent<GameOver>();
        gameOver._goScore = Label(screen, "Score");
        gameOver._goBestScore = Label(screen, "Best");
        gameOver._goPoints = Label(screen, "Points");
        return screen;
    }
}

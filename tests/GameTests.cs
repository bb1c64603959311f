/*
 * Checks the game end to end by playing it through the scene that Play builds. Each test feeds
 * text commands to GameScene: a name presses that part of the current screen, "key", "tilt",
 * "mouse" and "touch" lines give input, and a bare number runs that many frames. Results are read
 * back from PlayerPrefs, from scene objects found by their clone names, from the name of the
 * screen shown and from the console output, where the game's service requests and sounds appear as
 * text. Every test starts on a fresh scene and a fresh prefs file, and Dispose fails any test
 * whose output mentions an exception.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void FirstLaunchWritesDefaultsAndALaterVisitKeepsChanges()
    {
        // The prefs file did not exist when Play built the scene, so these values are the defaults
        // that the first launch wrote.
        foreach (string key in new[] { "FirstTime", "SFX", "Music", "Control", "UnlockedJetNo0" })
            Assert.Equal(1, PlayerPrefs.GetInt(key));
        Assert.Equal(0, PlayerPrefs.GetInt("JetNo"));
        Assert.Equal("0", Text("Coins"));

        // Settings, MusicBtn, Back turns the music setting off before the relaunch.
        Do("Settings", "MusicBtn", "Back");
        PlayerPrefs.SetInt("Points", 70);
        // A second GameScene on the same prefs file stands for the next launch, which must keep
        // Music at 0 rather than writing the defaults again, and must show the Points set in
        // between as coins.
        scene = new GameScene(prefs, 7);
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal("70", Text("Coins"));
    }

    [Fact]
    public void EachModeStartsARunInItsLand()
    {
        string[] modes = { "Ocean", "Desert", "Forest" };
        // The mode index has to match both the ModeNo pref and the position in _texLand and
        // _colorFog, so the button names stay in that order: Ocean 0, Desert 1, Forest 2.
        for (int mode = 0; mode < 3; mode++)
        {
            // Each pass rebuilds the scene on the same prefs, so the mode button is pressed from
            // the main menu.
            scene = new GameScene(prefs, 7);
            Do(modes[mode]);
            Assert.Equal(mode, PlayerPrefs.GetInt("ModeNo"));
            GamePlayHandler handler = GameObject.Find("GamePlayHandler(Clone)").GetComponent<GamePlayHandler>();
            Assert.Same(handler._texLand[mode], GameObject.Find("Land(Clone)").GetComponent<MeshRenderer>().material.mainTexture);
            Assert.Equal(handler._colorFog[mode], RenderSettings.fogColor);
            Assert.True(Jet && GameObject.Find("EnemyManager(Clone)"));
            Assert.Equal("GameplayHUD(Clone)", Shown);
            // Pause stays disabled on the runway; it becomes pressable only after take-off, as the
            // next test shows.
            Assert.False(Part("Pause").GetComponent<Button>().interactable);
        }
    }

    [Fact]
    public void PastZ32TheJetTakesOffAndTheCameraFollows()
    {
        // 200 frames leave the jet short of z 32, with the camera still riding as its child.
        Do("Ocean", "200");
        Assert.True(Jet.transform.position.z < 32);
        Assert.Same(Jet.transform, Camera.main.transform.parent);
        // Escape during the ground roll does not pause.
        Do("key Escape", "1");
        Assert.Equal("GameplayHUD(Clone)", Shown);

        // After 250 frames in all, the jet is past z 32 with mbRunway set, the camera is
        // unparented and Pause works.
        Do("50");
        Assert.True(Jet.transform.position.z > 32 && Jet.GetComponent<PlayerMove>().mbRunway);
        Assert.Null(Camera.main.transform.parent);
        Assert.True(Part("Pause").GetComponent<Button>().interactable);
        // The jet-to-camera z gap must hold to 2 decimal places over the next 120 frames, so the
        // camera keeps pace from a fixed distance.
        float gap = Jet.transform.position.z - Camera.main.transform.position.z;
        Do("120");
        Assert.Equal(gap, Jet.transform.position.z - Camera.main.transform.position.z, 2);
        // The camera's orbit of the jet has ended behind it, and the land stays under the jet.
        Assert.Equal(0, Camera.main.transform.eulerAngles.y);
        Assert.Equal(Jet.transform.position.z, GameObject.Find("Land(Clone)").transform.position.z);
    }

    /// <summary>
    /// Control 1 is driven by tilt lines, 2 by mouse lines and 3 by touch lines. A comma splits one
    /// argument into several commands, so "touch 500,1,touch 600" touches at 500, runs a frame and
    /// moves to 600: a drag to the right.
    /// </summary>
    [Theory]
    [InlineData(1, "tilt 0.3", "tilt -0.3", "tilt 0")]
    [InlineData(2, "mouse 1000", "mouse 100", "mouse up")]
    [InlineData(3, "touch 500,1,touch 600", "touch up,1,touch 500,1,touch 400", "touch up")]
    public void EachControlTurnsTheJetAndLettingGoLevelsIt(int control, string right, string left, string letGo)
    {
        PlayerPrefs.SetInt("Control", control);
        TakeOff();
        float x = Jet.transform.position.x;
        Do(right.Split(','));
        Do("20");
        // Turning right yaws the jet between 1 and 90 degrees and banks it, which the euler angles
        // show wrapped to 270..359, so a bank of -20 reads 340.
        Assert.InRange(Jet.transform.eulerAngles.y, 1, 90);
        Assert.InRange(Jet.transform.eulerAngles.z, 270, 359);
        Assert.True(Jet.transform.position.x > x);
        // The camera rolls a quarter as far as the jet.
        Assert.Equal(360 - (360 - Jet.transform.eulerAngles.z) / 4, Camera.main.transform.eulerAngles.z, 1);

        // The left data first lets go; in the touch case it then starts a new drag from 500 down
        // to 400.
        Do(left.Split(','));
        Do("40");
        Assert.InRange(Jet.transform.eulerAngles.y, 270, 359);
        Assert.InRange(Jet.transform.eulerAngles.z, 1, 90);
        // A left bank reads directly, so a jet roll of 20 gives a camera roll of 5.
        Assert.Equal(Jet.transform.eulerAngles.z / 4, Camera.main.transform.eulerAngles.z, 1);

        // After letting go and 150 frames, yaw and roll must be within one degree of level, on
        // either side of the 0/360 wrap.
        Do(letGo, "150");
        Assert.True(Jet.transform.eulerAngles.y < 1 || Jet.transform.eulerAngles.y > 359);
        Assert.True(Jet.transform.eulerAngles.z < 1 || Jet.transform.eulerAngles.z > 359);
    }

    [Fact]
    public void ObstaclesSpawnAheadOnceAirborneAndGoOncePassed()
    {
        // 200 frames keep the jet on the runway, where nothing spawns yet.
        Do("Ocean", "200");
        Assert.Empty(Obstacles);
        Do("60");
        Assert.NotEmpty(Obstacles);
        // Every obstacle appears more than 150 ahead of the jet.
        Assert.All(Obstacles, o => Assert.True(o.transform.position.z > Jet.transform.position.z + 150));
        GameObject first = Obstacles[0];
        // The jet meets nothing from here on.
        Jet.GetComponent<Collider>().enabled = false;
        // Over 300 frames the jet passes the first obstacle, which is then destroyed and so tests
        // false; those left must not lie behind the jet.
        Do("300");
        Assert.False(first);
        Assert.All(Obstacles, o => Assert.True(o.transform.position.z >= Jet.transform.position.z));
    }

    [Fact]
    public void MissilesFireFourAtMostDestroyObstaclesAndReloadAtThePickup()
    {
        TakeOff();
        // 90 frames after take-off, an obstacle is placed 60 ahead as the missile's target.
        Do("90");
        GameObject target = ObstacleAhead(60);
        Do("key space", "1");
        // The missile is found by its clone name right after firing; within 30 frames both it and
        // the obstacle it hit are gone.
        GameObject missile = GameObject.Find("Missile1(Clone)");
        Do("30");
        Assert.False(target);
        Assert.False(missile);

        // The space shot plus four Missile presses are five tries, yet only four Shoot sounds
        // appear: the last press fires nothing once the four rockets are spent.
        Do("Missile", "Missile", "Missile", "Missile");
        Assert.Equal(4, Count("Sound: Shoot"));
        // The rockets are the jet's children Rocket1 to Rocket4, each hidden when fired.
        Renderer[] rockets = Enumerable.Range(1, 4).Select(i => Jet.transform.Cast<Transform>().First(t => t.gameObject.name == "Rocket" + i).GetComponent<Renderer>()).ToArray();
        Assert.All(rockets, r => Assert.False(r.enabled));

        // Moving the pickup onto the jet makes them overlap in the next frame, which reloads all
        // four rockets, so one more shot gives a fifth sound.
        GameObject.Find("MissilePickup(Clone)").transform.position = Jet.transform.position;
        Do("1");
        Assert.All(rockets, r => Assert.True(r.enabled));
        Do("key space", "1");
        Assert.Equal(5, Count("Sound: Shoot"));
    }

    [Fact]
    public void FuelDrainsAPickupAddsHalfATankAndAnEmptyTankAsksToContinue()
    {
        TakeOff();
        // Without the obstacle spawner the jet can fly long enough to drain the tank, and with the
        // pickup's collider off it cannot refuel by chance.
        Object.Destroy(GameObject.Find("EnemyManager(Clone)"));
        GameObject pickup = GameObject.Find("FuelPickup(Clone)");
        Collider pickupCollider = pickup.GetComponent<Collider>();
        pickupCollider.enabled = false;
        Do("1300");
        float fuel = Fuel;
        // 1300 frames of flight leave the tank between 0.4 and 0.5.
        Assert.InRange(fuel, 0.4f, 0.5f);

        pickupCollider.enabled = true;
        pickup.transform.position = Jet.transform.position;
        Do("1");
        // One pickup adds half a tank, so 0.45, for example, becomes 0.95.
        Assert.Equal(fuel + 0.5f, Fuel, 2);
        Do("60");
        // The pickup stays active and is moved more than 400 ahead, to be met again.
        Assert.True(pickup.activeSelf && pickup.transform.position.z > Jet.transform.position.z + 400);
        pickup.transform.position = Jet.transform.position;
        Do("1");
        // A second pickup on a nearly full tank stops at 1.
        Assert.Equal(1, Fuel, 2);

        pickupCollider.enabled = false;
        // 2600 more frames empty the full tank, which brings up Continue and stops the score.
        Do("2600");
        Assert.Equal("Continue(Clone)", Shown);
        int score = Score;
        Do("60");
        Assert.Equal(score, Score);
    }

    [Fact]
    public void ScoreGrowsWhileFlyingNotWhilePaused()
    {
        TakeOff();
        Do("60");
        int score = Score;
        Assert.True(score > 10);
        // The HUD may show the score one below the handler's value.
        Assert.InRange(int.Parse(Text("Score")), score - 1, score);
        // Pause and 60 frames leave the score as it was; Resume lets it grow again.
        Do("Pause", "60");
        Assert.Equal(score, Score);
        Do("Resume", "60");
        Assert.True(Score > score);
    }

    [Fact]
    public void ACrashShowsContinueASecondLaterAndFreezesTime()
    {
        Do("Ocean");
        // Crash allows 340 frames for take-off, then puts an obstacle 20 ahead; the jet must be
        // gone within 10 to 20 frames, and the game writes "==GameOver==".
        Assert.InRange(Crash(), 10, 20);
        Assert.Contains("==GameOver==", output.ToString());
        // Continue appears between 50 and 60 frames after the crash, and with the time scale at 0
        // the jet no longer moves.
        Do("50");
        Assert.Equal("GameplayHUD(Clone)", Shown);
        Do("10");
        Assert.Equal("Continue(Clone)", Shown);
        Assert.Equal(0, Time.timeScale);
        Vector3 position = Jet.transform.position;
        Do("30");
        Assert.Equal(position, Jet.transform.position);
    }

    [Fact]
    public void ContinueWith500PointsResumesTheRun()
    {
        // Continue costs 500 points, so 600 leave 100.
        PlayerPrefs.SetInt("Points", 600);
        Do("Ocean");
        Crash();
        Do("70");
        // The obstacles taken just before Yes must all be destroyed, so the resumed run starts
        // clear, with a full tank and the jet moving again.
        GameObject[] obstacles = Obstacles;
        Do("Yes");
        Assert.Equal(100, PlayerPrefs.GetInt("Points"));
        Assert.All(obstacles, o => Assert.False(o));
        Assert.Equal("GameplayHUD(Clone)", Shown);
        Assert.Equal(1, Time.timeScale);
        float z = Jet.transform.position.z;
        Do("10");
        Assert.InRange(Fuel, 0.99f, 1);
        Assert.True(Jet.transform.position.z > z + 5);
    }

    [Fact]
    public void ContinueWithoutPointsOpensTheShopAndEscapeEndsTheRun()
    {
        // With no points, Yes opens the shop instead; Back returns to Continue, and Escape there
        // gives up the run for GameOver.
        Do("Ocean");
        Crash();
        Do("70", "Yes");
        Assert.Equal("Shop(Clone)", Shown);
        Do("Back");
        Assert.Equal("Continue(Clone)", Shown);
        Do("key Escape", "1");
        Assert.Equal("GameOver(Clone)", Shown);
    }

    [Fact]
    public void GameOverScoresAndLeadsToARestartOrTheMenu()
    {
        Do("Ocean");
        Crash();
        Do("70");
        int score = Score;
        // No ends the run. The first score in this mode is also the best, and a tenth of it,
        // rounded down, is banked as points: 137 gives 13.
        Do("No");
        Assert.Equal("GameOver(Clone)", Shown);
        Assert.Equal(score.ToString(), Text("Score"));
        Assert.Equal(score.ToString(), Text("Best"));
        Assert.Equal((score / 10).ToString(), Text("Points"));
        Assert.Equal(score / 10, PlayerPrefs.GetInt("Points"));
        // The score goes out as an eSUBMIT_SCORE request on the console.
        Assert.Contains("eSUBMIT_SCORE 1 " + score, output.ToString());

        // Restart puts the jet back on the runway behind z 0, with Pause disabled again.
        Do("Restart");
        Assert.Equal("GameplayHUD(Clone)", Shown);
        Assert.True(Jet.transform.position.z < 0);
        Assert.False(Part("Pause").GetComponent<Button>().interactable);
        Crash();
        // Going to the Menu clears the run, taking the obstacle spawner with it.
        Do("70", "No", "Menu");
        Assert.Equal("MainMenu(Clone)", Shown);
        Assert.False(GameObject.Find("EnemyManager(Clone)"));

        // A Desert run keeps its own best under HighScore1, while HighScore0 keeps the Ocean
        // score; Escape on GameOver goes to the menu.
        Do("Desert");
        Crash();
        Do("70", "No", "key Escape", "1");
        Assert.Equal("MainMenu(Clone)", Shown);
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore0"));
        Assert.True(PlayerPrefs.GetInt("HighScore1") > 0);
    }

    [Fact]
    public void PauseFreezesTheRunAndOffersResumeRestartMenuAndSettings()
    {
        TakeOff();
        // Pausing sets the time scale to 0, so 30 frames leave the jet where it was.
        Do("Pause");
        Assert.Equal("PauseScreen(Clone)", Shown);
        Assert.Equal(0, Time.timeScale);
        float z = Jet.transform.position.z;
        Do("30");
        Assert.Equal(z, Jet.transform.position.z);
        Do("Resume", "5");
        Assert.Equal("GameplayHUD(Clone)", Shown);
        Assert.True(Jet.transform.position.z > z);

        // Escape opens the pause screen from the HUD and closes it again.
        Do("key Escape", "1");
        Assert.Equal("PauseScreen(Clone)", Shown);
        Do("key Escape", "1");
        Assert.Equal("GameplayHUD(Clone)", Shown);

        // Settings opened from the pause screen goes Back to it.
        Do("Pause", "Settings", "Back");
        Assert.Equal("PauseScreen(Clone)", Shown);
        // Restart and Menu from the pause screen both set the time scale back to 1; after Menu the
        // jet is gone.
        Do("Restart");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Jet.transform.position.z < 0);
        Do("250", "Pause", "Menu");
        Assert.Equal("MainMenu(Clone)", Shown);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Jet);
    }

    [Fact]
    public void TheHudMusicSwitchTurnsTheMusicOffAndOn()
    {
        Do("Ocean");
        // The music plays on the SoundHandler object's AudioSource. The HUD's SoundOn button stops
        // it and swaps itself for SoundOff, which starts the music again and stores Music as 1.
        AudioSource music = GameObject.Find("SoundHandler").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Do("SoundOn");
        Assert.False(music.isPlaying);
        Assert.True(Part("SoundOff").activeSelf && !Part("SoundOn").activeSelf);
        Do("SoundOff");
        Assert.True(music.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
    }

    [Fact]
    public void SettingsSwitchSoundCycleControlsAndGoBack()
    {
        Do("Settings");
        // Turning SFX off moves SfxBar left by 1.1 units, and MusicBtn stops the music.
        float x = Part("SfxBar").transform.position.x;
        Do("SfxBtn", "MusicBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
        Assert.Equal(x - 1.1f, Part("SfxBar").transform.position.x, 3);
        Assert.False(GameObject.Find("SoundHandler").GetComponent<AudioSource>().isPlaying);
        // Control starts at 1 from the first launch, so each Controls press steps 1 to 2 to 3 and
        // back to 1, showing the Touch, Drag and Tilt pictures in turn.
        foreach (var (control, picture) in new[] { (2, "Touch"), (3, "Drag"), (1, "Tilt") })
        {
            Do("Controls");
            Assert.Equal(control, PlayerPrefs.GetInt("Control"));
            Assert.Equal(picture, Part("ControlImage").GetComponent<Image>().sprite.name);
        }
        Do("Back");
        Assert.Equal("MainMenu(Clone)", Shown);
        // Escape in Settings also goes back to the menu.
        Do("Settings", "key Escape", "1");
        Assert.Equal("MainMenu(Clone)", Shown);
    }

    [Fact]
    public void JetBrowsingWrapsAndALockedJetShowsItsPrice()
    {
        // LeftArrow from Jet0 wraps round to Jet3. The 35 frames on either side of the press let
        // the scaling finish, leaving Jet3 at 40 and Jet0 at 0.
        Do("35", "LeftArrow", "35");
        Assert.Equal(40, Part("Jet3").transform.localScale.x);
        Assert.Equal(0, Part("Jet0").transform.localScale.x);
        // A locked jet shows its Lock and Price and is not chosen, so JetNo stays 0.
        Assert.True(Part("Lock").activeSelf && Part("Price").activeSelf);
        Assert.Equal("10000", Text("Price"));
        Assert.Equal(0, PlayerPrefs.GetInt("JetNo"));
        // Jet0 is unlocked from the first launch, so it shows no price; the next jet, Jet1, costs
        // 2000.
        Do("RightArrow");
        Assert.False(Part("Price").activeSelf);
        Do("RightArrow");
        Assert.Equal("2000", Text("Price"));
    }

    [Fact]
    public void BuyingAJetUnlocksAndChoosesItOrOpensTheShop()
    {
        // Jet1 costs 2000, so 2500 points leave 500 and unlock it; Buy is hidden for an unlocked
        // jet.
        PlayerPrefs.SetInt("Points", 2500);
        Do("RightArrow", "Buy");
        Assert.Equal(500, PlayerPrefs.GetInt("Points"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedJetNo1"));
        Assert.Equal("500", Text("Coins"));
        Assert.False(Part("Buy").activeSelf);
        // Jet2 cannot be bought with the 500 left, so Buy opens the shop.
        Do("RightArrow", "Buy");
        Assert.Equal("Shop(Clone)", Shown);
        // A run started afterwards flies the bought jet's model, Jet1.
        Do("Back", "Ocean", "1");
        Assert.True(Jet.transform.Cast<Transform>().First(t => t.gameObject.name == "Jet1").gameObject.activeSelf);
    }

    [Fact]
    public void TheShopAddsPointsOnlyForAPaidPurchase()
    {
        // UnityInteractor.mbAnswerPaid is false from Play's constructor, so the purchase request
        // goes out but no points are added.
        Do("Shop", "Buy1");
        Assert.Contains("eIN_APP_PURCHASE 1", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("Points"));
        // With a paid answer, Buy6 adds 11000 points and turns on RemoveAds, which blanks the
        // RemoveAds text.
        UnityInteractor.mbAnswerPaid = true;
        Do("Buy6");
        Assert.Equal(11000, PlayerPrefs.GetInt("Points"));
        Assert.Equal("11000", Text("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Equal("", Text("RemoveAds"));
        Do("Back");
        Assert.Equal("MainMenu(Clone)", Shown);
    }

    [Fact]
    public void TheMenuSendsServiceRequestsAndTheSecondEscapeQuits()
    {
        // These menu buttons only write service requests to the console.
        Do("LeaderBoard", "MoreGames");
        Assert.Contains("eSHOW_SCORE", output.ToString());
        Assert.Contains("eMORE_GAMES", output.ToString());
        // The first Escape on the menu writes eAPP_QUIT without quitting; the second sets
        // Engine.quit.
        Do("key Escape", "1");
        Assert.Contains("eAPP_QUIT", output.ToString());
        Assert.False(Engine.quit);
        Do("key Escape", "1");
        Assert.True(Engine.quit);
    }
}

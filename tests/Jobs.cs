/*
 * Drives the game through text commands given to Host.Do, such as scene, pref, tap, key, send and
 * wait, then checks named objects, components, saved prefs and the static fields of Varibles. Each
 * test starts from Fresh, loads a scene, sets prefs, and uses wait to move time on so that timed
 * effects can be checked at set points. The static helpers here are also used by Rules through a
 * using static import. The tests share static state, so the assembly attribute turns off parallel
 * runs to stop one test changing another's flags or prefs.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each job of shared/JOBS.md, given through the host's own commands
public class Jobs
{
    /// <summary>
    /// xUnit builds a new instance for each test, so Fresh runs before every test here.
    /// </summary>
    public Jobs()
    {
        Fresh();
    }

    // Saved data and the shared flags as a first start leaves them
    public static void Fresh()
    {
        // Drops every saved pref, so a Pref call on a key no test has set starts from whatever the
        // host gives for an absent key.
        PlayerPrefs.saved.Clear();
        foreach (FieldInfo flag in typeof(Varibles).GetFields())
        {
            // Bool fields are set to false and every other public static field to a boxed 0.
            flag.SetValue(null, flag.FieldType == typeof(bool) ? (object)false : 0);
        }
        // Reruns the static constructor after the zeroing, so fields that have initializers get
        // their starting values back. Fields without one keep the zero. Swapping the two steps
        // would wipe out those initial values.
        typeof(Varibles).TypeInitializer.Invoke(null, null);
        Engine.quit = false;
    }

    /// <summary>
    /// Lines run strictly in order, so a "wait" moves time on before any later command in the same
    /// call.
    /// </summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Do(line);
        }
    }

    /// <summary>
    /// Finds the object by name, then asks for its component of type T.
    /// </summary>
    public static T Get<T>(string name) where T : Component
    {
        return Host.Find(name).GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        return Host.Find(name).activeInHierarchy;
    }

    public static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    /// <summary>
    /// Matches names exactly, so spawned copies must be counted under their "(Clone)" names.
    /// </summary>
    public static int Count(string name)
    {
        return Engine.objects.Count(o => o.name == name);
    }

    public static PlayerMoving Player { get { return Get<PlayerMoving>("Player"); } }

    /// <summary>
    /// The Player's current animation state. Tests read its name to tell which move is playing and
    /// its speed to tell slow, reversed or normal play.
    /// </summary>
    public static AnimationState Clip { get { return Get<Animation>("Player").current; } }

    public static void Run()
    {
        // Sets four prefs to 1 before the tap. Like TapStartsRun, it then waits 1.5 s, the point
        // by which that test sees the run clip, so callers start mid-run.
        Do("scene Main", "pref Back 1", "pref Jump 1", "pref Down 1", "pref Forward 1", "tap", "wait 1.5");
    }

    [Fact]
    public void TapStartsRun()
    {
        // Only "pref Back 1" is set. Tests that leave it out get a StudyPlatform tile first and
        // the tutorial path.
        Do("scene Main", "pref Back 1", "tap", "wait 1.2");
        Assert.False(Shown("StartMenu"));
        Assert.Equal(Host.Find("runView").transform.position.ToString(), Host.Find("Main Camera").transform.position.ToString());
        // At 1.2 s the menu is gone and the camera sits on runView. The run clip is checked only
        // after 0.3 s more, at 1.5 s.
        Do("wait 0.3");
        Assert.Equal("run", Clip.name);
        Assert.True(Get<AudioSource>("RunSound").isPlaying);
        Assert.True(Get<SmoothCamera>("Main Camera").enabled);
    }

    [Fact]
    public void KeysJumpDownBrakeAndJumpForward()
    {
        Run();
        // The second Space comes right after the first and still leaves "jump" playing. After 0.8
        // s a third Space gives jump_Zzero2.
        Do("key Space", "key Space");
        Assert.Equal("jump", Clip.name);
        Do("wait 0.8", "key Space");
        Assert.Equal("jump_Zzero2", Clip.name);
        Do("key DownArrow");
        Assert.Equal("down", Clip.name);
        Do("key LeftArrow");
        Assert.Equal("stop", Clip.name);
        // Slow mode is on 1.1 s after the LeftArrow stop. RightArrow 1.3 s later turns it off and
        // plays jump_forward.
        Do("wait 1.1");
        Assert.True(Varibles.SlowerMode);
        Do("wait 1.3", "key RightArrow");
        Assert.False(Varibles.SlowerMode);
        Assert.Equal("jump_forward", Clip.name);
    }

    [Fact]
    public void DistanceCountsAndHudShowsIt()
    {
        // A best distance of 1000 makes the difference label 1000 minus the current distance. A
        // lifetime total of 12400 goes with the multiplier label reading "2".
        Do("pref All Distance treveled 12400", "pref Distance treveled 1000");
        Run();
        Do("wait 5");
        int distance = Player.distanceTravel;
        // Five seconds of running covers 9 to 11 units.
        Assert.InRange(distance, 9, 11);
        Assert.Equal("" + distance, Get<UILabel>("distanceLenghtNGUI").text);
        Assert.Equal("" + (1000 - distance), Get<UILabel>("DistaceDiffirence").text);
        Assert.Equal("2", Get<UILabel>("MultiplierNGUI").text);
        Assert.Equal("0", Get<UILabel>("burgersNGUI").text);
        Assert.Equal(1000, Pref("Distance treveled"));
        // Once the run passes the saved best, the pref follows it within 0.1 s and the difference
        // label is hidden.
        Player.distanceTravel = 1500;
        Do("wait 0.1");
        Assert.Equal(1500, Pref("Distance treveled"));
        Assert.False(Shown("DistanceDiffirince"));
    }

    [Fact]
    public void RoadTilesChainEndToStart()
    {
        // A single 0.03 s wait is enough for the road to be laid out.
        Do("scene Main", "pref Back 1", "wait 0.03");
        GameObject[] tiles = GameObject.FindGameObjectsWithTag("Platform");
        Assert.Equal(10, tiles.Length);
        Assert.All(tiles, tile => Assert.Equal("FirstRoad(Clone)", tile.name));
        // Each tile's End z equals the next tile's Start z, so tiles meet with no gap. This relies
        // on FindGameObjectsWithTag returning the tiles in laid order.
        for (int i = 1; i < tiles.Length; i++)
        {
            Assert.Equal(tiles[i - 1].transform.Find("End").position.z, tiles[i].transform.Find("Start").position.z);
        }
    }

    [Fact]
    public void RoadMovesByScoreAndGoesPastDelPos()
    {
        Run();
        // At a distance of 2600 the first tile moves -7.5 in z per second, checked to one decimal
        // place.
        Player.distanceTravel = 2600;
        Transform first = Host.Find("FirstRoad(Clone)").transform;
        float z = first.position.z;
        Do("wait 1");
        Assert.Equal(-7.5f, first.position.z - z, 1);
        Assert.Equal(16, Host.Find("BoxSpawner").transform.position.z);
        // Twelve seconds later that tile has been destroyed, so the Transform compares equal to
        // null, and fewer than 10 tiles remain.
        Do("wait 12");
        Assert.True(first == null);
        Assert.True(Count("FirstRoad(Clone)") < 10);
    }

    [Fact]
    public void BoxesAndBananaSpawn()
    {
        Do("scene Main", "pref Back 1");
        // timeRate is set to 0 before the tap so that boxes keep spawning during the short waits
        // that follow.
        Get<BoxSpawn>("BoxSpawner").timeRate = 0;
        Do("tap", "wait 1.5");
        int boxes = Count("Box(Clone)");
        Do("wait 2.1");
        Assert.True(Count("Box(Clone)") > boxes);
        // Setting the flag gives one banana within a frame and clears the flag again.
        Varibles.SpawnBanana = true;
        Do("wait 0.03");
        Assert.Equal(1, Count("Banana(Clone)"));
        Assert.False(Varibles.SpawnBanana);
    }

    [Fact]
    public void LosingSavesAndShowsTheLooseScreen()
    {
        // With a saved score of 10 and 4 coins this run, the loss saves 10 + 4 = 14. The lifetime
        // distance is set to this run's distance because it starts from a cleared pref.
        Do("pref Player Score 10");
        Run();
        Do("wait 3");
        PlayerMoving.coinsCount = 4;
        Do("send Player Loose roof");
        int distance = Player.distanceTravel;
        Assert.Equal("death", Clip.name);
        Assert.Equal("death", Get<Animation>("obstacle_hotdog_shop").current.name);
        Assert.True(Get<AudioSource>("HitSound").isPlaying);
        Assert.True(Get<AudioSource>("RunSound").mute);
        Assert.Equal(14, Pref("Player Score"));
        Assert.Equal(distance, Pref("All Distance treveled"));
        Assert.False(Varibles.speedActive);
        // The loose screen shows within 0.1 s. Its count label starts at 3 and reaches the coin
        // count of 4 a second later.
        Do("wait 0.1");
        Assert.True(Shown("looseScreen"));
        Assert.Equal("3", Get<UILabel>("looseTextNGUI").text);
        Do("wait 1");
        Assert.Equal("4", Get<UILabel>("looseTextNGUI").text);
        Assert.Equal("" + distance, Get<UILabel>("looseText2NGUI").text);
    }

    [Fact]
    public void ReviveRunsBackThenSlowThenNormal()
    {
        Run();
        PlayerMoving.coinsCount = 4;
        // AfterDeath is sent 0.5 s after the loss. It plays run at speed -1.5, so the distance
        // falls and the road moves forward in z, taking the player back.
        Do("wait 3", "send Player Loose", "wait 0.5", "send Player AfterDeath");
        int distance = Player.distanceTravel;
        Assert.Equal(-1.5f, Clip.speed);
        Assert.Equal("run", Clip.name);
        Transform first = Host.Find("FirstRoad(Clone)").transform;
        float z = first.position.z;
        Do("wait 0.3");
        Assert.True(Player.distanceTravel < distance);
        Assert.True(first.position.z > z);
        // By 0.6 s bind_up plays and speed is still off. After 3.6 s more, slow mode and speed
        // come on together. After another second the clip speed is 0.5, and 3 s later it is back
        // to 1.
        Do("wait 0.3");
        Assert.Equal("bind_up", Clip.name);
        Assert.False(Varibles.speedActive);
        Do("wait 3.6");
        Assert.True(Varibles.SlowerMode && Varibles.speedActive);
        Do("wait 1");
        Assert.Equal(0.5f, Clip.speed);
        Do("wait 3");
        Assert.False(Varibles.SlowerMode);
        Assert.Equal(1f, Clip.speed);
        // A second loss in the same run adds only what came after the first
        Do("send Player Loose");
        // The score stays at 4 because no coins were added after the first loss. The lifetime
        // distance equals the current distance and does not double.
        Assert.Equal(4, Pref("Player Score"));
        Assert.Equal(Player.distanceTravel, Pref("All Distance treveled"));
    }

    [Fact]
    public void TutorialReviveBindsAndHidesTryAgain()
    {
        // No "pref Back" is set, so this is the tutorial. Its revive plays Bind2 and hides
        // TryAgainText again by the time speed is back.
        Do("scene Main", "tap", "wait 1.5", "send Player Loose", "send Player AfterDeath");
        Assert.True(Shown("TryAgainText"));
        Do("wait 0.8");
        Assert.Equal("Bind2", Clip.name);
        Do("wait 3.6");
        Assert.False(Shown("TryAgainText"));
        Assert.True(Varibles.speedActive);
    }

    [Fact]
    public void DoubleTapSpendsHighSpeedAndPerksRun()
    {
        // One stored High_Speed use is spent by the double tap, leaving 0.
        Do("pref High_Speed 1");
        Run();
        Do("doubletap");
        Assert.Equal(0, Pref("High_Speed"));
        Assert.True(Varibles.unDead && Varibles.platformSpeed);
        Do("wait 1.1");
        Assert.Equal("godmode_run", Clip.name);
        Assert.True(Shown("Helmet") && Shown("Chiken"));
        // The helmet and unDead last about 6.6 s from the double tap: on at 1.1 s, off after 5.5 s
        // more.
        Do("wait 5.5");
        Assert.False(Shown("Helmet"));
        Assert.False(Varibles.unDead);
        Do("send Player AnimationSlowler");
        Assert.True(Varibles.SlowerMode);
        Assert.Equal(0.5f, Clip.speed);
        // After these coin perks the spawned coin has an x scale of 1.5.
        Do("send BurgerSpawn Spawn", "send Player x2CoinsPerk", "send Player CoinsCollector", "send Player InsurancePerk");
        Assert.Equal(1.5f, Host.Find("Coin(Clone)").transform.localScale.x);
        Assert.True(Varibles.getCoinst && Varibles.insurancePerk);
        // After 5.3 s slow mode, the coin getter and insurance are all off, and passingCount reads
        // 1.
        Do("wait 5.3");
        Assert.False(Varibles.SlowerMode || Varibles.getCoinst || Varibles.insurancePerk);
        Assert.Equal(1, Varibles.passingCount);
        Do("send Player BananaFall");
        Assert.Equal("fall", Clip.name);
        Do("send Player RecordAnimation");
        Assert.Equal("run_record", Clip.name);
    }

    [Fact]
    public void TappedPickupIsOwnedAndFlashes()
    {
        // A lifetime total of 2000 and a distance of 600 go with a tappable SD object appearing
        // from SpawnPrefabs.
        Do("pref All Distance treveled 2000");
        Run();
        Player.distanceTravel = 600;
        // Tapping it saves SD as 1, removes it and starts a flash of FadeTexture.
        Do("send LevelGenerator SpawnPrefabs", "tap SD");
        Assert.Equal(1, Pref("SD"));
        Assert.True(Get<GUITexture>("FadeTexture").enabled);
        Assert.Equal(0, Count("SD"));
        // At 0.15 s the flash alpha is partway between 0 and 1. By 0.35 s the texture is disabled.
        Do("wait 0.15");
        Assert.InRange(Get<GUITexture>("FadeTexture").color.a, 0.01f, 0.99f);
        Do("wait 0.2");
        Assert.False(Get<GUITexture>("FadeTexture").enabled);
    }

    [Fact]
    public void TutorialPausesUntilAKey()
    {
        Do("scene Main", "wait 0.03");
        Assert.Equal("StudyPlatform(Clone)", GameObject.FindGameObjectsWithTag("Platform")[0].name);
        // CameraRotate stops the tutorial run in idle with the camera at sideView. Only a key
        // resumes it.
        Do("tap", "wait 1.5", "send Player CameraRotate", "wait 0.6");
        Assert.Equal("idle", Clip.name);
        Assert.False(Varibles.speedActive);
        Assert.Equal(Host.Find("sideView").transform.position.ToString(), Host.Find("Main Camera").transform.position.ToString());
        Do("key DownArrow", "wait 0.7");
        Assert.False(Varibles.RotateCamera);
        // Checked with precision 0, so x only has to round to the runView x.
        Assert.Equal(Host.Find("runView").transform.position.x, Host.Find("Main Camera").transform.position.x, 0);
        Do("wait 1.4");
        Assert.Equal("run", Clip.name);
    }

    [Fact]
    public void ShopBuysAnOwnedPerk()
    {
        // Before the perk is owned, Slow_Down is drawn black.
        Do("scene Shop", "pref Player Score 120", "wait 0.03");
        Assert.Equal(Color.black.ToString(), Get<Renderer>("Slow_Down").material.color.ToString());
        // Buying costs 120 - 70 = 50. It sets both the perk pref and SD_Was_Bought, and the item
        // turns green.
        Do("pref SD 1", "tap Slow_Down");
        Assert.Equal(70, Pref("Player Score"));
        Assert.Equal(1, Pref("Slow_Down"));
        Assert.Equal(1, Pref("SD_Was_Bought"));
        Assert.Equal(Color.green.ToString(), Get<Renderer>("Slow_Down").material.color.ToString());
    }

    [Fact]
    public void GalleryMovesBetweenItems()
    {
        // LeftArrow is hidden on the first item.
        Do("scene Shop", "wait 0.3");
        Assert.False(Shown("LeftArrow"));
        // One RightArrow moves the camera to about x 14, z -10, and both arrows show.
        Do("key RightArrow", "wait 1");
        Assert.Equal(14, Host.Find("Main Camera").transform.position.x, 1);
        Assert.Equal(-10, Host.Find("Main Camera").transform.position.z, 1);
        Assert.True(Shown("LeftArrow") && Shown("RightArrow"));
        // The swipe left and the key RightArrow both step forward, ending at item 3, where
        // RightArrow is hidden as the last item.
        Do("swipe left", "wait 0.2", "key RightArrow", "wait 0.2");
        Assert.Equal(3, Get<ShopGallery>("Main Camera").next);
        Assert.False(Shown("RightArrow"));
        Assert.Equal("Count: 0", Get<TextMesh>("INCount").text);
        // Escape in the shop loads Main. In Main the same key quits (EscapeQuits).
        Do("key Escape");
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void UpgradeFillsTheBar()
    {
        // The first slow-down upgrade costs 700 - 400 = 300, moves the bar by 0.1, raises the
        // level to 1 and adds 5 to the timer, taking it from 5 to 10.
        Do("scene Shop", "pref SD 1", "pref Player Score 700", "pref Slow down time on 5", "tap Slow_Down_Up");
        Assert.Equal(0.1f, Get<UISlider>("Slow_Down_Up").sliderValue);
        Assert.Equal(1, Pref("SlowDonw_Level"));
        Assert.Equal(10, Pref("Slow down time on"));
        Assert.Equal(400, Pref("Player Score"));
    }

    [Fact]
    public void PerksScreenShowsNewPerksThenLeaves()
    {
        // With only HS saved, only HS is shown.
        Do("scene PerksScene", "pref HS 1", "wait 0.03");
        Assert.True(Shown("HS"));
        Assert.False(Shown("SD"));
        // The "Tap to screen" prompt appears by 2.1 s. A tap then marks HS as watched and returns
        // to Main.
        Do("wait 2.1");
        Assert.Equal("Tap to screen", Get<UILabel>("tapTpScreen").text);
        Do("tap");
        Assert.Equal(1, Pref("HS_Was_Watched"));
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void GiftOpensThenLeaves()
    {
        Do("scene GiftScenes", "pref HaloowenGift 1", "wait 0.03");
        Assert.True(Shown("GiftBox"));
        Do("tap");
        Assert.False(Shown("GiftBox"));
        Assert.True(Shown("Gift"));
        Assert.True(Get<ParticleSystem>("giftActivator").isPlaying);
        // The second tap, 0.5 s after opening, marks the gift as watched. With no unseen perk it
        // loads Main.
        Do("wait 0.5", "tap");
        Assert.Equal(1, Pref("Gift_Was_Watched"));
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void DailyBonusOnANewDay()
    {
        // Fresh cleared the saved bonus date, so the scene treats the start as a new day. It hides
        // the menu and drops the bonus object under gravity.
        Do("scene Main", "wait 0.03");
        Assert.False(Shown("GUIObjects") || Shown("Buttons"));
        Assert.True(Get<Rigidbody>("DailyBonusObject").useGravity);
        // The first tap grants 500. A second tap adds nothing, and the counter reads 470 a second
        // after the first tap.
        Do("tap GetBonusBtn");
        Assert.Equal(500, Pref("Player Score"));
        Do("wait 1");
        Assert.Equal("470", Get<TextMesh>("bonusCounter").text);
        Do("tap GetBonusBtn");
        Assert.Equal(500, Pref("Player Score"));
        // By 16 s the bonus object is gone and the menu is back.
        Do("wait 16");
        Assert.True(Shown("GUIObjects") && Shown("Buttons"));
        Assert.False(Shown("DailyBonusObject"));
    }

    [Fact]
    public void RateUsWindowMovesInAndOut()
    {
        // While RateUs is 10, the window sits at y 0 and a tap leaves StartMenu up. Setting RateUs
        // to 0 moves the window to y 10 within a second.
        Do("scene Main", "pref RateUs 10", "wait 1", "tap", "wait 1.5");
        Assert.Equal(0, Host.Find("RateUsWindow").transform.position.y, 1);
        Assert.True(Shown("StartMenu"));
        Do("pref RateUs 0", "wait 1");
        Assert.Equal(10, Host.Find("RateUsWindow").transform.position.y, 1);
    }

    [Fact]
    public void AchievementsShowTotalsAndGoals()
    {
        // Labels show the saved totals. With these prefs the 500 and 1000 marks show but the 5000
        // mark does not.
        Do("scene Main", "pref Player Score 120", "pref Distance treveled 1200", "pref All Distance treveled 3000", "wait 0.03");
        Assert.Equal("120", Get<TextMesh>("allBurgersCount").text);
        Assert.Equal("1200", Get<TextMesh>("allDistanceCount").text);
        Assert.Equal("3000 points", Get<TextMesh>("finalScoreLabel").text);
        Assert.True(Shown("distanceMarks500") && Shown("distanceMarks1000"));
        Assert.False(Shown("distanceMarks5000"));
    }

    [Fact]
    public void FrankiMaskIsWornWhenClothed()
    {
        // The scene is loaded again for each pref, so the check depends on the pref value at load
        // time.
        Do("scene Main", "pref FrankiMaskClothe 1", "wait 0.03");
        Assert.True(Shown("FrankiMask"));
        Do("scene Main", "pref FrankiMaskClothe 0", "wait 0.03");
        Assert.False(Shown("FrankiMask"));
    }

    [Fact]
    public void SpawnersMakeCoinsTextAndHud()
    {
        Do("scene Main", "wait 0.03");
        Assert.Equal("Run!", Get<HUDText>("MyHUDText").shown.Single().text);
        // One Spawn makes five coins, one at each z from 20 to 24, and one object whose name
        // starts with "FadeText ".
        Do("send BurgerSpawn Spawn", "send FadeText SpawnFadeText");
        Assert.Equal(new float[] { 20, 21, 22, 23, 24 }, Engine.objects.Where(o => o.name == "Coin(Clone)").Select(o => o.transform.position.z));
        Assert.Equal(1, Engine.objects.Count(o => o.name.StartsWith("FadeText ")));
    }

    [Fact]
    public void EscapeQuits()
    {
        // Quitting is seen through Engine.quit, which Fresh sets back to false before each test.
        Do("scene Main", "key Escape");
        Assert.True(Engine.quit);
    }
}

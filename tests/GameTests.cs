/*
 * Drives the game through a Host that loads scenes by name and advances time in fixed 1/60 s
 * frames, then checks scene scripts by calling their handlers, sending them messages, and reading
 * active flags, PlayerPrefs, the loaded level name and console output. Because the game keeps its
 * state in statics and PlayerPrefs, the constructor resets them before every test and enters the
 * main menu, so no test depends on another.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, on the example host's scenes (see ../shared/JOBS.md for the jobs).
public class GameTests
{
    /// <summary>
    /// Fixed step, so 60 frames make one second of game time; every timing check below counts
    /// frames on this basis.
    /// </summary>
    const float Frame = 1f / 60;

    /// <summary>
    /// Runs once, before the first instance is made, so the registration precedes every Enter or
    /// Host.Load.
    /// </summary>
    static GameTests()
    {
        Scenes.Register();
    }

    // Each test starts as the program does, on a first run: the main menu is entered.
    public GameTests()
    {
        // Makes number formatting independent of the machine's locale, which the fps label's
        // decimal point relies on.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Clears stored values so the level selection starts from its own default and no
        // SelectedCar from an earlier test remains.
        PlayerPrefs.DeleteAll();
        GamePlayValues.islevelCompleted = false;
        GamePlayValues.isLevelFailed = false;
        CameraLerping.carIndex = 0;
        // The ad fields are nulled here so the first test can show that entering the menu creates
        // them.
        AdNetwork_Admob.bannerView = null;
        AdNetwork_Admob.interstitial = null;
        AdNetwork_Admob.interstitialGP = null;
        Enter("UIMainMenu");
    }

    static T Find<T>() where T : Component
    {
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    static void Frames(int count)
    {
        // Advances count frames of Frame each; a count of zero does nothing.
        for (int n = 0; n < count; n++)
        {
            Host.Step(Frame);
        }
    }

    static void Enter(string scene)
    {
        Host.Load(scene);
        // One step after loading, so scene scripts have run a frame before a test asserts
        // anything.
        Host.Step(Frame);
    }

    /// <summary>
    /// Passes only if the element at index shown is active and every other one is inactive; an
    /// index of -1 asserts that none is shown.
    /// </summary>
    static void AssertShown(GameObject[] objects, int shown)
    {
        for (int n = 0; n < objects.Length; n++)
        {
            Assert.Equal(n == shown, objects[n].activeSelf);
        }
    }

    [Fact]
    public void MainMenuLoadsTheAdsAndSwitchesPanels()
    {
        // These were nulled in the constructor, so non-null means entering the menu created all
        // three.
        Assert.NotNull(AdNetwork_Admob.bannerView);
        Assert.NotNull(AdNetwork_Admob.interstitial);
        Assert.NotNull(AdNetwork_Admob.interstitialGP);
        UIMainMenu menu = Find<UIMainMenu>();

        menu.OnExitClick();
        Assert.False(menu.gamePanel.activeSelf);
        Assert.True(menu.exitPanel.activeSelf);
        menu.OnNoClick();
        Assert.True(menu.gamePanel.activeSelf);
        Assert.False(menu.exitPanel.activeSelf);
        // Holding Escape for a single frame opens the exit panel just as OnExitClick did.
        Host.HoldKey(KeyCode.Escape);
        Host.Step(Frame);
        Assert.False(menu.gamePanel.activeSelf);
        Assert.True(menu.exitPanel.activeSelf);

        menu.OnPlayClick();
        Host.Step(Frame);
        // The scene change takes effect only after a step.
        Assert.Equal("ItemSelectionScene", Application.loadedLevelName);
    }

    [Fact]
    public void CarouselWrapsEasesTowardTheCarAndStopsAtItsCube()
    {
        Enter("ItemSelectionScene");
        CameraLerping lerping = Find<CameraLerping>();
        // Three cars wrap around: back from index 0 gives 2, forward from 2 gives 0, then 1.
        lerping.BackLerpCamera();
        Assert.Equal(2, CameraLerping.carIndex);
        lerping.LerpCamera();
        Assert.Equal(0, CameraLerping.carIndex);
        lerping.LerpCamera();
        Assert.Equal(1, CameraLerping.carIndex);
        Assert.False(lerping.NPCanvas.activeSelf);

        Transform camera = lerping.transform;
        Vector3 start = camera.position;
        Vector3 goal = lerping.Positions[1].transform.position;
        Frames(60);
        // After 60 frames the camera is strictly between start and goal, with a 0.1 margin, so it
        // eases over more than a second rather than jumping.
        Assert.InRange(camera.position.x, start.x + 0.1f, goal.x - 0.1f);
        Vector3 toCar = lerping.UICars[1].transform.position - camera.position;
        // Yaw, in degrees from atan2 of the x and z offsets, shows the camera is turned toward car
        // 1, to two decimals.
        Assert.Equal(Math.Atan2(toCar.x, toCar.z) * 180 / Math.PI, camera.eulerAngles.y, 2);

        // Reaching the cube halts the camera: ten more frames leave its position unchanged.
        GameObject.Find("Cube1").SendMessage("OnTriggerEnter");
        Vector3 stopped = camera.position;
        Frames(10);
        Assert.Equal(stopped, camera.position);
        Assert.True(GameObject.Find("Cube1").GetComponent<CameraCollisionCube>().NPCanvas_at_Collision.activeSelf);
    }

    [Fact]
    public void CarChoiceStopsAtBothEndsAndStoresTheCarouselCar()
    {
        Enter("ItemSelectionScene");
        ItemSelectionScript items = Find<ItemSelectionScript>();
        // Unlike the carousel, this list clamps: previous at 0 stays at 0, and three forwards from
        // 0 stop at 2.
        items.OnPreviousClick();
        AssertShown(items.goItemSelection, 0);
        for (int n = 0; n < 3; n++)
        {
            items.OnForwardClick();
        }
        AssertShown(items.goItemSelection, 2);
        items.OnPreviousClick();
        AssertShown(items.goItemSelection, 1);

        // The stored car follows the carousel index (0 wraps back to 2), not the item shown at
        // index 1.
        Find<CameraLerping>().BackLerpCamera();
        items.OnSelectClick();
        Host.Step(Frame);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedCar"));
        Assert.Equal("UILevelSelection", Application.loadedLevelName);
    }

    static GameObject LevelChild(int level, string name)
    {
        // Levels are 1-based, so level n is child n-1; returns that button's named child.
        return Find<UILevelSelection>().levelsSelection.transform.GetChild(level - 1).FindChild(name).gameObject;
    }

    [Fact]
    public void LevelSelectionUnlocksStoredLevelsAndStartsOnlyThose()
    {
        Enter("UILevelSelection");
        // PlayerPrefs.GetInt gives 0 for a missing key, so reading 1 after DeleteAll means the
        // scene stored 1 itself.
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevels"));
        Assert.True(LevelChild(2, "Lock").activeSelf);

        PlayerPrefs.SetInt("unlockedLevels", 3);
        // Entered again so the scene reads the value just set.
        Enter("UILevelSelection");
        Assert.False(LevelChild(2, "Lock").activeSelf);
        Assert.False(LevelChild(3, "Lock").activeSelf);
        Assert.True(LevelChild(4, "Lock").activeSelf);

        UILevelSelection selection = Find<UILevelSelection>();
        // A locked level can still be marked selected, but Next then shows no loading screen and
        // stays in this scene.
        selection.OnLevelClick(4);
        Assert.True(LevelChild(4, "Selected").activeSelf);
        selection.OnNextClick();
        Host.Step(Frame);
        Assert.False(selection.loadingScreen.activeSelf);
        Assert.Equal("UILevelSelection", Application.loadedLevelName);

        selection.OnLevelClick(3);
        Assert.False(LevelChild(4, "Selected").activeSelf);
        Assert.True(LevelChild(3, "Selected").activeSelf);
        selection.OnNextClick();
        // The loading screen appears at once; the level loads after the next step.
        Assert.True(selection.loadingScreen.activeSelf);
        Host.Step(Frame);
        Assert.Equal("Level_3", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSpawnsTheChosenCarAndEndsAtTheLastCheckpointOrABarrel()
    {
        PlayerPrefs.SetInt("SelectedCar", 2);
        Enter("Level_3");
        GameObject car = GameObject.FindWithTag("Drivable");
        Assert.Equal("Car2(Clone)", car.name);
        CheckPointSystem checkPoints = Find<CheckPointSystem>();
        Assert.Equal(checkPoints.speed_for_level, car.GetComponent<RCCCarControllerV2>().maxspeed);
        // Checkpoints show one at a time in order, and the level counts as completed only after
        // the last one is entered.
        for (int n = 0; n < checkPoints.CheckPoints.Length; n++)
        {
            AssertShown(checkPoints.CheckPoints, n);
            Assert.False(GamePlayValues.islevelCompleted);
            checkPoints.CheckPoints[n].SendMessage("OnTriggerEnter");
        }
        AssertShown(checkPoints.CheckPoints, -1);
        Assert.True(GamePlayValues.islevelCompleted);
        // A kinematic rigidbody stops the car from being moved by physics once the level ends.
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);

        Enter("Level_3");
        car = GameObject.FindWithTag("Drivable");
        // Hitting the wall neither fails the level nor freezes the car; only the barrel does both.
        car.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Wall")));
        Assert.False(GamePlayValues.isLevelFailed);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        car.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Barrel")));
        Assert.True(GamePlayValues.isLevelFailed);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ChaseCameraSettlesBehindAndAboveTheCarLookingAtIt()
    {
        Enter("Level_1");
        Transform camera = Find<SmoothFollow>().transform;
        // Just after loading, the camera is still high above the car, between 19 and 20.
        Assert.InRange(camera.position.y, 19f, 20f);
        // Ten seconds of frames let it settle: behind a car facing +x means x = -10, yaw 90°, and
        // pitch atan2(5, 10) ≈ 26.57°.
        Frames(600);
        // The car stands at the origin facing +x; distance 10 and height 5.
        Assert.Equal(-10, camera.position.x, 2);
        Assert.Equal(5, camera.position.y, 2);
        Assert.Equal(0, camera.position.z, 2);
        Assert.Equal(90, camera.eulerAngles.y, 2);
        Assert.Equal(Math.Atan2(5, 10) * 180 / Math.PI, camera.eulerAngles.x, 2);
    }

    [Fact]
    public void FpsLabelFollowsTheSmoothedFrameTime()
    {
        Enter("Level_1");
        // The first label shows about a tenth of the 16.7 ms frame time, so the smoothing starts
        // well below it; 300 frames (five seconds) bring it to 1000/60 = 16.7 ms, shown to one
        // decimal.
        Assert.Equal(new[] { "1.7 ms (600 fps)" }, Host.Labels);
        Frames(300);
        Assert.Equal(new[] { "16.7 ms (60 fps)" }, Host.Labels);
    }

    [Fact]
    public void TimedObjectsActAtTheirDelaysAndTheDestructorLeavesItsChild()
    {
        // Loaded without a step, so frame counts start from zero: 60 frames is exactly one second.
        Host.Load("TimedObjects");
        TimedObjectActivator.Entry[] entries = Find<TimedObjectActivator>().entries.entries;
        Frames(59);
        Assert.False(entries[0].target.activeSelf);
        Frames(1);
        Assert.True(entries[0].target.activeSelf);
        Frames(59);
        Assert.True(entries[1].target.activeSelf);
        Frames(1);
        // Cumulative times: target 0 activates at 1 s, target 1 deactivates at 2 s, and the
        // destructor goes at 2.5 s while its child stays.
        Assert.False(entries[1].target.activeSelf);
        Frames(29);
        Assert.NotNull(GameObject.Find("Destructor"));
        Frames(1);
        Assert.Null(GameObject.Find("Destructor"));
        Assert.NotNull(GameObject.Find("DestructorChild"));
        Frames(29);
        // A destroyed Unity object tests false, so targets 2 and 0 are destroyed at 3 s and 4 s.
        Assert.True(entries[2].target);
        Frames(1);
        Assert.False(entries[2].target);
        Frames(59);
        Assert.True(entries[0].target);
        Frames(1);
        Assert.False(entries[0].target);
        Assert.Equal("TimedObjects", Application.loadedLevelName);
        // A fresh activator is found, whose first target is inactive as at load, while the scene
        // name is still TimedObjects.
        Assert.False(Find<TimedObjectActivator>().entries.entries[0].target.activeSelf);
    }

    [Fact]
    public void AdsShowWhatIsLoadedAndLoadTheNext()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Ad calls report through the console; output and the reward handler are restored in
        // finally because they are static and outlive the test.
        Console.SetOut(output);
        int rewards = 0;
        Action<string> onReward = delegate { rewards++; };
        AdNetwork_Admob.rewardedVideoEnvent += onReward;
        try
        {
            Assert.False(AdsManager.isAdmobInterstitialLoaded());
            // The first show only loads an interstitial; the second shows it and a new one is
            // loaded.
            AdsManager.showAdmobIntrestitial();
            Assert.True(AdsManager.isAdmobInterstitialLoaded());
            Assert.DoesNotContain("HandleInterstitialOpened", output.ToString());
            AdsManager.showAdmobIntrestitial();
            Assert.Contains("HandleInterstitialOpened", output.ToString());
            Assert.True(AdsManager.isAdmobInterstitialLoaded());

            AdsManager.showAdmobIntrestitialGP();
            Assert.DoesNotContain("HandleInterstitialOpenedGP", output.ToString());
            AdsManager.showAdmobIntrestitialGP();
            Assert.Contains("HandleInterstitialOpenedGP", output.ToString());
            Assert.True(AdNetwork_Admob.interstitialGP.IsLoaded());

            // Back on the main menu, the networks load again: the old banner goes, and a
            // reward is still raised once.
            string banner = "Banner " + AdsNetworkIDs.ADMOB_BANNER_ID;
            // Entering the menu again replaces the networks, destroying the old banner.
            Enter("UIMainMenu");
            Assert.Contains(banner + " destroyed", output.ToString());
            // The first rewarded call loads, the second shows and raises the reward exactly once.
            AdsManager.showAdmobRewardedVideo();
            Assert.Equal(0, rewards);
            AdsManager.showAdmobRewardedVideo();
            Assert.Equal(1, rewards);

            // Cleared so "destroyed" below can come only from DestroyAdmobBanner, not from the
            // earlier reload.
            output.GetStringBuilder().Clear();
            AdsManager.showAdmobBanner();
            AdsManager.hideAdmobBanner();
            AdsManager.DestroyAdmobBanner();
            Assert.Contains(banner + " shown", output.ToString());
            Assert.Contains(banner + " hidden", output.ToString());
            Assert.Contains(banner + " destroyed", output.ToString());
        }
        finally
        {
            AdNetwork_Admob.rewardedVideoEnvent -= onReward;
            Console.SetOut(console);
        }
    }
}

/*
 * Plays the three scenes through Program.Load and Program.Execute as typed commands would, then
 * checks which objects are shown, their texts, PlayerPrefs values and counts of console lines. The
 * constructor points the console at a fresh StringWriter and empties PlayerPrefs, and xUnit makes
 * a new instance for each test, so each count sees only that test's output and every saved value
 * starts at 0. Program keeps what it last printed in static fields across tests, so the counts
 * look only at lines that scripts and scene requests write every time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each job of shared/jobs.md played as the example host plays it: a scene loaded, then commands.
// One class, so the tests run one at a time over the static engine stand-in.
public class JobTests
{
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        Console.SetOut(log);
        // Empties the values in memory without touching PlayerPrefs.txt; as the dictionary is no
        // longer null, the file is not read back either.
        PlayerPrefs.DeleteAll();
    }

    static void Play(params string[] commands)
    {
        foreach (string command in commands)
            Program.Execute(command);
    }

    /// <summary>
    /// Finds an object by name whether shown or hidden, unlike GameObject.Find, which skips hidden
    /// objects. A missing name gives null, and Shown or TextOf then fail with
    /// NullReferenceException.
    /// </summary>
    static GameObject Get(string name)
    {
        return Application.scene.Find(g => g.name == name);
    }

    static bool Shown(string name)
    {
        return Get(name).activeInHierarchy;
    }

    static string TextOf(string name)
    {
        return Get(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// Counts matches anywhere in the output, not whole lines: a log holding "banner ad" twice
    /// splits into 3 parts, giving 2. "Scene 1" also matches inside "Scene 1 asked for".
    /// </summary>
    int Count(string line)
    {
        return log.ToString().Split(line).Length - 1;
    }

    #region Menu

    /// <summary>
    /// Load plays the first frame, so Start has already run and asked for the banner once.
    /// </summary>
    [Fact]
    public void M1_OpenShowsMainMenuAndAsksForBanner()
    {
        Program.Load("menu");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("SelectLevel"));
        Assert.Equal(1, Count("banner ad"));
    }

    /// <summary>
    /// The quit popup is hidden by hand, so the second Escape, pressed on the level screen, shows
    /// that it neither reopens the popup nor asks for another interstitial.
    /// </summary>
    [Fact]
    public void M2_EscapeOpensQuitPopupOnlyOnMainMenu()
    {
        Program.Load("menu");
        Play("press Escape");
        Assert.True(Shown("QuitPopUp"));
        Assert.Equal(1, Count("interstitial"));
        Get("QuitPopUp").SetActive(false);
        Play("MainMenuUIManager1.PlayPressed", "press Escape");
        Assert.False(Shown("QuitPopUp"));
        Assert.Equal(1, Count("interstitial"));
    }

    /// <summary>
    /// The lock is saved before Play is pressed, so the level screen reads it on opening. Level 2
    /// shows its lock and hides its number; level 1, never saved, reads 0 and stays open.
    /// </summary>
    [Fact]
    public void M3_PlayOpensLevelScreenWithSavedLocks()
    {
        Program.Load("menu");
        PlayerPrefs.SetInt("Level2Locked", 1);
        Play("MainMenuUIManager1.PlayPressed");
        Assert.True(Shown("SelectLevel") && !Shown("MainMenu"));
        Assert.True(Shown("LevelLock2") && !Shown("LevelText2"));
        Assert.True(!Shown("LevelLock1") && Shown("LevelText1"));
    }

    /// <summary>
    /// Level 1 opens the car screen and the next arrow moves to Car2. Back returns to the levels,
    /// and level 3 reopens the car screen still on Car2 while saving 3.
    /// </summary>
    [Fact]
    public void M4_OpenLevelSavesItAndShowsLastBrowsedCar()
    {
        Program.Load("menu");
        Play("MainMenuUIManager1.PlayPressed", "MainMenuUIManager1.LevelSelected 1", "MainMenuUIManager1.SelectCarNextArrowPressed",
            "MainMenuUIManager1.SelectCarBackPressed", "MainMenuUIManager1.LevelSelected 3");
        Assert.Equal(3, PlayerPrefs.GetInt("levelSelected"));
        Assert.True(Shown("SelectCar") && Shown("Car2") && !Shown("Car1"));
    }

    /// <summary>
    /// A locked level shows the Sorry popup instead of the car screen and leaves levelSelected at
    /// its default 0.
    /// </summary>
    [Fact]
    public void M4_LockedLevelShowsSorryPopup()
    {
        Program.Load("menu");
        PlayerPrefs.SetInt("Level2Locked", 1);
        Play("MainMenuUIManager1.PlayPressed", "MainMenuUIManager1.LevelSelected 2");
        Assert.True(Shown("PopUp") && !Shown("SelectCar"));
        Assert.Equal("Sorry", TextOf("PopUpHeading"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelSelected"));
    }

    /// <summary>
    /// The car screen is opened straight from the main menu here. Four next presses go from Car1 to
    /// Car5, the last of five, hiding the next arrow. Four previous presses return to Car1, hiding
    /// the previous arrow.
    /// </summary>
    [Fact]
    public void M5_ArrowsStepThroughFiveCarsHiddenAtEnds()
    {
        Program.Load("menu");
        Play("MainMenuUIManager1.LevelSelected 1");
        for (int i = 0; i < 4; i++)
            Play("MainMenuUIManager1.SelectCarNextArrowPressed");
        Assert.True(Shown("Car5") && !Shown("Car4"));
        Assert.True(!Shown("NextArrow") && Shown("PreviousArrow"));
        for (int i = 0; i < 4; i++)
            Play("MainMenuUIManager1.SelectCarPreviousArrowPressed");
        Assert.True(Shown("Car1") && !Shown("Car2"));
        Assert.True(Shown("NextArrow") && !Shown("PreviousArrow"));
    }

    /// <summary>
    /// One next press makes the second car current, saved as 1. CarSelected asks for scene 1, which
    /// the host only reports, plus one interstitial.
    /// </summary>
    [Fact]
    public void M6_ChooseCarSavesItAndAsksForGameScene()
    {
        Program.Load("menu");
        Play("MainMenuUIManager1.LevelSelected 1", "MainMenuUIManager1.SelectCarNextArrowPressed", "MainMenuUIManager1.CarSelected");
        Assert.Equal(1, PlayerPrefs.GetInt("carSelected"));
        Assert.Equal(1, Count("Scene 1 asked for"));
        Assert.Equal(1, Count("interstitial"));
    }

    /// <summary>
    /// Level 2 is locked only after the level screen was left, so seeing LevelLock2 after back
    /// shows the locks are read again on return. Two interstitials are asked for in all.
    /// </summary>
    [Fact]
    public void M7_BackGoesFromCarToLevelToMainMenu()
    {
        Program.Load("menu");
        Play("MainMenuUIManager1.PlayPressed", "MainMenuUIManager1.LevelSelected 1");
        PlayerPrefs.SetInt("Level2Locked", 1);
        Play("MainMenuUIManager1.SelectCarBackPressed");
        Assert.True(Shown("SelectLevel") && !Shown("SelectCar") && !Shown("Car1"));
        Assert.True(Shown("LevelLock2"));
        Play("MainMenuUIManager1.SelectLevelBackPressed");
        Assert.True(Shown("MainMenu") && !Shown("SelectLevel"));
        Assert.Equal(2, Count("interstitial"));
    }

    /// <summary>
    /// Each of the three buttons plays the click and asks the ad service for one page.
    /// </summary>
    [Fact]
    public void M8_MoreGamesRateUsPrivacyClickAndAskAdService()
    {
        Program.Load("menu");
        Play("MainMenuUIManager1.MoreGamesPressed", "MainMenuUIManager1.RateUsPressed", "MainMenuUIManager1.PrivacyPolicyPressed");
        Assert.Equal(3, Count("Sound: SoundManager plays"));
        Assert.Equal(3, Count("page asked for"));
    }

    #endregion

    #region Old menu

    [Fact]
    public void O1_OpenShowsMainMenuAndEscapeOpensQuitPopup()
    {
        Program.Load("oldmenu");
        Assert.True(Shown("MainMenu"));
        Play("press Escape");
        Assert.True(Shown("QuitPopUp"));
    }

    /// <summary>
    /// The old manager's method names start in lower case, and Call matches them case included.
    /// </summary>
    [Fact]
    public void O2_PlayOpensLevelScreen()
    {
        Program.Load("oldmenu");
        Play("MainMenuUIManager.playPressed");
        Assert.True(Shown("LevelSelect") && !Shown("MainMenu"));
    }

    /// <summary>
    /// The level number is saved as given, the level screen is hidden and scene 1 is requested.
    /// </summary>
    [Fact]
    public void O3_OpenLevelSavesItAndAsksForGameScene()
    {
        Program.Load("oldmenu");
        Play("MainMenuUIManager.playPressed", "MainMenuUIManager.levelSelected 2");
        Assert.Equal(2, PlayerPrefs.GetInt("levelSelected"));
        Assert.False(Shown("LevelSelect"));
        Assert.Equal(1, Count("Scene 1 asked for"));
    }

    /// <summary>
    /// With level 1 locked, the Sorry popup opens over the level screen and no request for scene 1
    /// is printed.
    /// </summary>
    [Fact]
    public void O3_LockedLevelShowsSorryPopup()
    {
        Program.Load("oldmenu");
        PlayerPrefs.SetInt("Level1Locked", 1);
        Play("MainMenuUIManager.playPressed", "MainMenuUIManager.levelSelected 1");
        Assert.True(Shown("PopUp") && Shown("LevelSelect"));
        Assert.Equal("Sorry", TextOf("PopUpHeading"));
        Assert.Equal(0, Count("Scene 1"));
    }

    /// <summary>
    /// CheckLevelStatus is called directly, and only the locked level's mark, MissionStatus3, is
    /// shown.
    /// </summary>
    [Fact]
    public void O4_MissionStatusMarksLockedLevels()
    {
        Program.Load("oldmenu");
        PlayerPrefs.SetInt("Level3Locked", 1);
        Play("MainMenuUIManager.CheckLevelStatus");
        Assert.True(Shown("MissionStatus3") && !Shown("MissionStatus2"));
    }

    /// <summary>
    /// Reaching Car2, locked at price 500, shows the price text and unlock button instead of the
    /// next button. Five more presses reach Car7, the last of seven and unlocked, hiding the next
    /// arrow and the lock text. Six previous presses return to Car1.
    /// </summary>
    [Fact]
    public void O5_LockedCarShowsPriceAndUnlockButtonArrowsHiddenAtEnds()
    {
        Program.Load("oldmenu");
        PlayerPrefs.SetInt("car2Locked", 1);
        PlayerPrefs.SetInt("car2Price", 500);
        Play("MainMenuUIManager.SelectCarNextArrowPressed");
        Assert.True(Shown("Car2") && !Shown("Car1"));
        Assert.True(Shown("LockedText") && Shown("UnlockButton") && !Shown("NextButton"));
        Assert.Equal("UNLOCK THIS CAR FOR 500 COINS", TextOf("LockedText"));
        for (int i = 0; i < 5; i++)
            Play("MainMenuUIManager.SelectCarNextArrowPressed");
        Assert.True(Shown("Car7") && !Shown("NextArrow") && Shown("PreviousArrow"));
        Assert.True(!Shown("LockedText") && !Shown("UnlockButton") && Shown("NextButton"));
        for (int i = 0; i < 6; i++)
            Play("MainMenuUIManager.SelectCarPreviousArrowPressed");
        Assert.True(Shown("Car1") && !Shown("PreviousArrow"));
    }

    /// <summary>
    /// Confirming Car2 saves index 1, hides that car and refreshes the level locks: level 2, saved
    /// as locked, shows its lock, and level 1 shows its number.
    /// </summary>
    [Fact]
    public void O6_ConfirmCarSavesIndexHidesItAndRefreshesLevelLocks()
    {
        Program.Load("oldmenu");
        PlayerPrefs.SetInt("Level2Locked", 1);
        Play("MainMenuUIManager.SelectCarNextArrowPressed", "MainMenuUIManager.CarSelected");
        Assert.Equal(1, PlayerPrefs.GetInt("carSelected"));
        Assert.False(Shown("Car2"));
        Assert.True(Shown("LevelLock2") && !Shown("LevelText2"));
        Assert.True(!Shown("LevelLock1") && Shown("LevelText1"));
    }

    /// <summary>
    /// carSelected takes the number directly, so 3 is saved. With car4Locked set, 4 opens the popup
    /// and the saved 3 stays.
    /// </summary>
    [Fact]
    public void O7_CarByNumberSavedWhenOpenPopupWhenLocked()
    {
        Program.Load("oldmenu");
        PlayerPrefs.SetInt("car4Locked", 1);
        Play("MainMenuUIManager.carSelected 3");
        Assert.Equal(3, PlayerPrefs.GetInt("carSelected"));
        Assert.False(Shown("PopUp"));
        Play("MainMenuUIManager.carSelected 4");
        Assert.Equal(3, PlayerPrefs.GetInt("carSelected"));
        Assert.True(Shown("PopUp"));
    }

    /// <summary>
    /// Both back buttons ask for scene 0, and the host rebuilds oldmenu. So after moving to Car2
    /// and going back, Car1 is shown again, and two requests are printed.
    /// </summary>
    [Fact]
    public void O8_BackButtonsReloadTheMenuScene()
    {
        Program.Load("oldmenu");
        Play("MainMenuUIManager.playPressed", "MainMenuUIManager.LevelSelectBackButtonPressed");
        Assert.True(Shown("MainMenu") && !Shown("LevelSelect"));
        Play("MainMenuUIManager.SelectCarNextArrowPressed", "MainMenuUIManager.CarBackButtonPressed");
        Assert.True(Shown("Car1") && !Shown("Car2"));
        Assert.Equal(2, Count("Scene 0 asked for"));
    }

    /// <summary>
    /// Each of the three buttons plays the click sound once.
    /// </summary>
    [Fact]
    public void O9_MoreAppsPrivacyRateUsClick()
    {
        Program.Load("oldmenu");
        Play("MainMenuUIManager.moreAppsClicked", "MainMenuUIManager.PrivacyPolicyClicked", "MainMenuUIManager.rateUsClicked");
        Assert.Equal(3, Count("Sound: SoundManager plays"));
    }

    #endregion

    #region Demo

    /// <summary>
    /// After the load frame and 10 more, the camera is still at z -10 and the label is drawn. One
    /// Up press starts it moving, and the GUI draws nothing. Then 300 frames, 5 seconds, outlast
    /// the 4 seconds its 20-unit path takes at speed 5, so it ends at z 10 and the label returns.
    /// </summary>
    [Fact]
    public void D1_CameraHeldUntilUpAndBoxOnlyWhileHeld()
    {
        Program.Load("demo");
        Play("wait 10", "CameraInputDemo.ShowInformation Hi there");
        Assert.Equal(-10, Get("Camera").transform.position.z);
        Assert.Contains("Label \"Hi there\"", GUI.drawn);
        Play("press UpArrow");
        Assert.True(Get("Camera").transform.position.z > -10);
        Assert.Empty(GUI.drawn);
        Play("wait 300");
        Assert.Equal(10, Get("Camera").transform.position.z, 3);
        Assert.Contains("Label \"Hi there\"", GUI.drawn);
    }

    /// <summary>
    /// Holding right for 60 frames is one second, 5 units at speed 5. Holding left for 30 frames
    /// takes the walker back 2.5 units, facing 270 degrees. A frame with no key held sets Speed
    /// back to 0.
    /// </summary>
    [Fact]
    public void D2_WalkerMovesRightAndTurnsWhenWalkingLeft()
    {
        Program.Load("demo");
        Play("hold RightArrow 60");
        Assert.Equal(5, Get("Walker").transform.position.x, 1);
        Assert.Equal(5, Get("Walker").GetComponent<Animator>().GetFloat("Speed"));
        Play("hold LeftArrow 30");
        Assert.Equal(2.5, Get("Walker").transform.position.x, 1);
        Assert.Equal(270, Get("Walker").transform.localEulerAngles.y, 3);
        Play("wait 1");
        Assert.Equal(0, Get("Walker").GetComponent<Animator>().GetFloat("Speed"));
    }

    /// <summary>
    /// Walking left at the start leaves the walker at x 0 with Speed 0. Then 600 frames, 10
    /// seconds, outlast the 4-second path, so it stops at the end with progress 4 and Speed 0.
    /// </summary>
    [Fact]
    public void D2_WalkerHeldAtBothEndsWithWalkStopped()
    {
        Program.Load("demo");
        Play("hold LeftArrow 10");
        Assert.Equal(0, Get("Walker").transform.position.x);
        Assert.Equal(0, Get("Walker").GetComponent<Animator>().GetFloat("Speed"));
        Play("hold RightArrow 600");
        Assert.Equal(4, Get("Walker").GetComponent<PathInputDemo>().progress);
        Assert.Equal(0, Get("Walker").GetComponent<Animator>().GetFloat("Speed"));
    }

    /// <summary>
    /// The load frame plus 10 make 11 frames at 2 degrees each, so 22 degrees.
    /// </summary>
    [Fact]
    public void D3_SpinnerTurnsRotateSpeedAroundYEachFrame()
    {
        Program.Load("demo");
        Play("wait 10");
        Assert.Equal(22, Get("Spinner").transform.localEulerAngles.y, 3);
    }

    /// <summary>
    /// The load frame plus 59 make 60 frames, one second of the 2-second turn, so 180 degrees. The
    /// next 240 frames are 4 seconds, two whole turns, so the angle reads 180 again.
    /// </summary>
    [Fact]
    public void D4_WheelTurnsAroundXEachDurationForEver()
    {
        Program.Load("demo");
        Play("wait 59");
        Assert.Equal(180, Get("Wheel").transform.localEulerAngles.x, 1);
        Play("wait 240");
        Assert.Equal(180, Get("Wheel").transform.localEulerAngles.x, 1);
    }

    /// <summary>
    /// Each completed video adds 10 coins, so two give 20. The saved file is rewritten from values
    /// DeleteAll emptied, so it holds this test's coins, and the popup heading reads
    /// Congratulations.
    /// </summary>
    [Fact]
    public void D5_RewardVideoAddsTenSavedCoins()
    {
        Program.Load("demo");
        Play("Store.userCompletedChartboostVideo", "Store.userCompletedChartboostVideo");
        Assert.Equal("20", TextOf("Coins"));
        Assert.Contains("playerCoins=20", File.ReadAllLines("PlayerPrefs.txt"));
        Assert.True(Shown("PopUp"));
        Assert.Equal("Congratulations", TextOf("PopUpHeading"));
    }

    #endregion
}

/*
 * Drives the example host in-process: each test restarts the static engine through Program.Start,
 * feeds lines through Program.Do, and checks the captured console text, the saved prefs and
 * objects found by name. The constructor deletes the prefs file and redirects Console before
 * anything runs, so every run starts from empty prefs and all printing lands in one buffer. Play
 * begins a run and returns its whole output; Then continues the same run and returns only the new
 * output, so Then must follow a Play.
 */
using System;
using System.IO;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test runs a job from the start (the example's scenes and the player loop) with the lines a
/// player types, from empty prefs. The engine is static, so the tests of this one class run one at
/// a time.
/// </summary>
public class JobTests
{
    /// <summary>
    /// 5.1 seconds is 255 frames, enough to pass the splash, which loads the main menu between 4.9
    /// and 5.1 seconds. A further 0.1 seconds lets the scene change happen. The trailing space lets
    /// a caller append the level, so ToLevel + "2" ends in "LevelManager.SelectLevel 2".
    /// </summary>
    const string ToLevel = "wait 5.1\nMain_Menu.PlayPressed\nwait 0.1\nLevelManager.SelectLevel ";
    /// <summary>
    /// xUnit builds a new instance for each test, so each test has its own buffer.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Program.Start reloads PlayerPrefs from this file, so deleting it also clears the prefs
        // held in memory for the next run.
        File.Delete(Engine.prefsFile);
        Console.SetOut(output);
    }

    /// <summary>A fresh run: before sets the prefs that an earlier run would have saved.</summary>
    string Play(string lines, RuntimePlatform platform = RuntimePlatform.Android, Action before = null)
    {
        output.GetStringBuilder().Clear();
        // Engine.Start clears the objects but not these static fields, so the previous run's
        // managers would otherwise still be referenced.
        SoundManager.instance = null;
        AdsManager.instance = null;
        Program.Start(platform);
        // Runs after the splash scene is built (its Awake calls are done) but before the first
        // frame, so the prefs set here are seen by Start, Update and later scenes.
        before?.Invoke();
        Then(lines);
        return output.ToString();
    }

    /// <summary>Runs more lines and returns what they printed.</summary>
    string Then(string lines)
    {
        // Remembers the buffer length, so only what these lines print is returned.
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines.Split('\n'))
        {
            Program.Do(line);
        }
        return output.ToString().Substring(from);
    }

    /// <summary>
    /// GameObject.Find sees active objects only; an inactive name yields null and then a
    /// NullReferenceException.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Counts occurrences by splitting: "a x b x" split on "x" gives three parts, hence 2.
    /// </summary>
    static int Count(string text, string part) => text.Split(part).Length - 1;

    [Fact]
    public void SplashLoadsTheMainMenuAfterFiveSecondsAndKeepsTheManagers()
    {
        // 4.9 seconds is 245 frames; the extra 0.2 seconds brings the total past 5 seconds.
        Assert.DoesNotContain("MainMenu", Play("wait 4.9"));
        Assert.Contains("scene loaded: MainMenu (1)", Then("wait 0.2"));
        Then("Main_Menu.PlayPressed\nwait 0.1\nLevelManager.SelectLevel 1\nwait 0.1");
        // After two more scene loads, the four managers must still exist and be active.
        Assert.All(new[] { "SoundManager", "AdsManager", "PluginManager", "IAPManager" }, name => Assert.NotNull(GameObject.Find(name)));
    }

    [Fact]
    public void MusicRestartsOnEachLoadAndIsLowInGamePlay()
    {
        // Four scenes load in this run; the test expects the music to start three times, two
        // clicks, and a volume of 0.2 once GamePlay is running.
        string run = Play(ToLevel + "1\nwait 0.1");
        Assert.Equal(3, Count(run, "plays its music"));
        Assert.Equal(2, Count(run, "plays click once"));
        Assert.Equal(0.2f, Get<AudioSource>("SoundManager").volume);
    }

    [Fact]
    public void PlayOpensLevelSelectionWithTheLoadingImageAndAd4()
    {
        Assert.Contains("ad shown: id 4", Play("wait 5.1\nMain_Menu.PlayPressed"));
        Assert.NotNull(GameObject.Find("LoadingImage"));
        Assert.Contains("scene loaded: LevelSelection (2)", Then("wait 0.1"));
    }

    [Fact]
    public void RateUsOpensTheStoreOfThePlatform()
    {
        // Each Play is a fresh run, so both platforms are checked in one test.
        Assert.Contains("URL opened: https://itunes.apple.com/us/app/id1000000000", Play("wait 5.1\nMain_Menu.RateUs", RuntimePlatform.IPhonePlayer));
        Assert.Contains("URL opened: https://play.google.com/store/apps/details?id=com.example.shooter", Play("wait 5.1\nMain_Menu.RateUs"));
    }

    [Fact]
    public void MoreGamesTakesTheFirstIPhoneAccountThenAndroidAndNothingElsewhere()
    {
        Play("wait 5.1", RuntimePlatform.IPhonePlayer);
        PluginManager plugin = PluginManager.instance;
        // With all three iPhone accounts set, the flags are cleared one at a time, so the first
        // account still set (in the order Valvivan, SolroniaGallanex, Renberel) picks the URL.
        plugin.isOnSolroniaGallanexAccount = plugin.isOnRenberelAccount = true;
        Assert.Contains("URL opened: https://example.com/more-games/ios-1", Then("Main_Menu.MoreGame"));
        plugin.isOnValvivanAccount = false;
        Assert.Contains("URL opened: https://example.com/more-games/ios-2", Then("Main_Menu.MoreGame"));
        plugin.isOnSolroniaGallanexAccount = false;
        Assert.Contains("URL opened: https://example.com/more-games/ios-3", Then("Main_Menu.MoreGame"));
        Assert.Contains("URL opened: https://example.com/more-games/android", Play("wait 5.1\nMain_Menu.MoreGame"));
        // On any platform other than iPhone and Android, nothing is opened.
        Assert.DoesNotContain("URL opened", Play("wait 5.1\nMain_Menu.MoreGame", RuntimePlatform.LinuxPlayer));
    }

    [Fact]
    public void RestoreAndNoAdsArePassedToBillingWhichAnswersUnpaid()
    {
        string run = Play("wait 5.1\nMain_Menu.Restore\nMain_Menu.NoAds");
        Assert.Contains("restore refused", run);
        Assert.Contains("purchase refused: no_ads", run);
    }

    [Fact]
    public void AdsAreOnOnceOnFirstRunAndShownOnlyWhileShowAdsIs1()
    {
        Play("wait 5.1");
        Assert.Equal(1, PlayerPrefs.GetInt("showAds"));
        // SetInt writes the prefs file, so the next Play reloads showAds as 0.
        PlayerPrefs.SetInt("showAds", 0);
        string run = Play("wait 5.1\nMain_Menu.PlayPressed\nAdsManager.ShowRewardedVideo\nAdsManager.HideBanner\nAdsManager.DestroyBanner");
        Assert.Contains("**Ad Calling Failed Due To Personal Reasons**", run);
        Assert.DoesNotContain("ad shown: id", run);
        // With showAds 0, scene ads print a refusal instead, but rewarded videos and banner calls
        // still reach the plugin.
        Assert.Contains("ad shown: rewarded video\nad: banner hidden\nad: banner destroyed", run);
    }

    [Fact]
    public void LevelSelectionResetsTheSelectionAndEnablesTheUnlockedLevels()
    {
        // before stores LevelSelected 3; opening level selection must reset it to 0, and on empty
        // prefs only level 1 is unlocked (LevelInfo 1).
        Play("wait 5.1\nMain_Menu.PlayPressed\nwait 0.1", before: () => PlayerPrefs.SetInt("LevelSelected", 3));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelInfo"));
        Assert.True(Get<Button>("Level_1").interactable);
        Assert.False(Get<Button>("Level_2").interactable);
        Assert.Contains("scene loaded: MainMenu (1)", Then("LevelManager.HomePresed\nwait 0.1"));
    }

    [Fact]
    public void GamePlayStartsAtTheLevelsSpawnPointWithItsObjective()
    {
        Assert.Contains("scene loaded: GamePlay (3)", Play(ToLevel + "2\nwait 0.5"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelSelected"));
        // For level 2, the player must stand at SpawnPoint2, that is (20, 0, 40).
        Assert.Equal(GameObject.Find("SpawnPoint2").transform.position, GameObject.Find("FPS Player").transform.position);
        Assert.Equal("Objective of level 2", Get<Text>("ObjectiveText").text);
    }

    [Fact]
    public void HudUnlocksAssistanceAndLaserByCoinsAndHoldsZoom()
    {
        // The test expects a single ZoomReleased from the starting state to leave zoomHold set.
        Play(ToLevel + "1\nwait 0.1\nGamePlayUi.ZoomReleased\nwait 0.1");
        Assert.True(Get<InputControl>("FPS Player").zoomHold);
        // Coin thresholds: 2999 keeps both buttons locked, 3000 unlocks assistance, 5000 unlocks
        // both; one 0.1-second wait gives Update time to apply the new value.
        foreach ((int coins, bool assistance, bool laser) in new[] { (2999, false, false), (3000, true, false), (5000, true, true) })
        {
            PlayerPrefs.SetInt("CoinsEarned", coins);
            Then("wait 0.1");
            Assert.Equal(assistance, Get<Button>("Assistance").interactable);
            Assert.Equal(laser, Get<Button>("Laser").interactable);
        }
    }

    [Fact]
    public void ControlsSetTheirInputFlagsOnPressAndClearThemOnRelease()
    {
        Play(ToLevel + "1\nwait 0.1");
        InputControl input = Get<InputControl>("FPS Player");
        // Each tuple names a press method, a release method (spelled as in GamePlayUi) and
        // space-separated flags; the grenade press sets two flags.
        foreach ((string press, string release, string flags) in new[] { ("SprintPressed", "SprintReleased", "sprintHold"),
            ("GunChangePressed", "GunChangeReleased", "selectNextPress"), ("GrenadePrssed", "grenadeReleased", "selectGrenPress grenadeHold"),
            ("ReloadPrssed", "ReloadReleased", "reloadPress"), ("CrouchPressed", "CrouchReleased", "crouchHold"), ("ZoomPressed", "ZoomReleased", "zoomHold") })
        {
            foreach ((string button, bool held) in new[] { (press, true), (release, false) })
            {
                Then("GamePlayUi." + button);
                // Reads each flag by reflection, so one table covers every control.
                Assert.All(flags.Split(' '), flag => Assert.Equal(held, typeof(InputControl).GetField(flag).GetValue(input)));
            }
        }
    }

    [Fact]
    public void FireHoldsTheTriggerAndStopsTheLevelsCivilians()
    {
        string run = Play(ToLevel + "1\nwait 0.1\nGamePlayUi.FirePressed");
        FPSPlayer player = Get<FPSPlayer>("FPS Player");
        Assert.True(player.isFire && Get<InputControl>("FPS Player").fireHold);
        // Firing in level 1 stops the Talking civilians but leaves the Walking ones untouched, and
        // it enables a stickman mover with Path1.
        Assert.Contains("animator: civilian_Talking IsRunning = False\nanimator: civilian_Talking1 IsRunning = False", run);
        Assert.DoesNotContain("civilian_Walking", run);
        Assert.True(Get<splineMove>("Stickman Talking (1)").enabled);
        Assert.Equal(Get<PathManager>("Path1"), Get<splineMove>("Stickman Talking (1)").pathContainer);
        Then("GamePlayUi.FireReleased");
        Assert.False(player.isFire || Get<InputControl>("FPS Player").fireHold);

        // Level 5 reaches the Dancing civilians and hands the stickmen Path2 and Path3.
        Assert.Contains("animator: civilian_Dancing2 IsDancing = False", Play(ToLevel + "5\nwait 0.1\nGamePlayUi.FirePressed"));
        Assert.Equal(Get<PathManager>("Path2"), Get<splineMove>("Stickman Talking (3)").pathContainer);
        Assert.Equal(Get<PathManager>("Path3"), Get<splineMove>("Stickman Dancing (2)").pathContainer);
    }

    [Fact]
    public void PauseResumeOkRestartNextAndHome()
    {
        // Pausing shows ad 3, sets timeScale to 0 and activates PauseImage; resuming must undo
        // both.
        Assert.Contains("ad shown: id 3", Play(ToLevel + "1\nwait 0.1\nGamePlayUi.PausePressed"));
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseImage"));
        Then("GamePlayUi.ResumePressed");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("PauseImage"));
        Then("GamePlayUi.PausePressed\nGamePlayUi.OkPressed");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("ObjectiveImage"));
        // Restart reloads GamePlay, so the objective image is active again and time runs again.
        Then("GamePlayUi.PausePressed\nGamePlayUi.RestartPressed\nwait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("ObjectiveImage"));
        // Next from level 1 loads GamePlay again with the level 2 objective.
        Assert.Contains("scene loaded: GamePlay (3)", Then("GamePlayUi.NextPressed\nwait 0.5"));
        Assert.Equal("Objective of level 2", Get<Text>("ObjectiveText").text);
        Assert.Contains("scene loaded: MainMenu (1)", Then("GamePlayUi.PausePressed\nGamePlayUi.HomePressed\nwait 0.1"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NextFromTheLastLevelGoesToTheMainMenu()
    {
        // From level 5, Next goes to the main menu, LevelSelected stays at 5, and time is
        // unfrozen.
        Assert.Contains("scene loaded: MainMenu (1)", Play(ToLevel + "5\nwait 0.1\nGamePlayUi.LevelComplete\nGamePlayUi.NextPressed\nwait 0.1"));
        Assert.Equal(5, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextLevelFreezesTimeAndShowsAd1()
    {
        Assert.Contains("ad shown: id 1", Play(ToLevel + "1\nwait 0.1\nGamePlayUi.LevelComplete"));
        Assert.NotNull(GameObject.Find("LevelCompleteImage"));
        // Completing level 1 from LevelInfo 1 unlocks level 2.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelInfo"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LevelCompleteUnlocksNothingForAnEarlierLevelOrTheLast()
    {
        // (3, 1) completes an earlier level and (5, 5) the last one; in both cases LevelInfo must
        // keep its previous value.
        foreach ((int unlocked, int level) in new[] { (3, 1), (5, 5) })
        {
            Play(ToLevel + level + "\nwait 0.1\nGamePlayUi.LevelComplete", before: () => PlayerPrefs.SetInt("LevelInfo", unlocked));
            Assert.Equal(unlocked, PlayerPrefs.GetInt("LevelInfo"));
        }
    }

    [Fact]
    public void LevelFailedShowsItsPanelFreezesTimeAndShowsAd2()
    {
        Assert.Contains("ad shown: id 2", Play(ToLevel + "1\nwait 0.1\nGamePlayUi.LevelFailed"));
        Assert.NotNull(GameObject.Find("LevelFailImage"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimerCountsDownAndFailsTheLevelOnce()
    {
        Play(ToLevel + "1\nwait 0.1");
        // Minute 3 shows 2:59 after 0.1 seconds and 2:58 after one more second.
        Assert.Equal("2:59", Get<Text>("TimerText").text);
        Then("wait 1");
        Assert.Equal("2:58", Get<Text>("TimerText").text);
        Timer timer = Get<Timer>("Timer");
        // Leaves 0.5 seconds, so the next second runs out the timer and fails the level.
        timer.Minute = 0;
        timer.Seconds = 0.5f;
        Assert.Contains("ad shown: id 2", Then("wait 1"));
        Assert.NotNull(GameObject.Find("LevelFailImage"));
        // After resuming, a further second must not fail the level a second time.
        Assert.DoesNotContain("ad shown", Then("GamePlayUi.ResumePressed\nwait 1"));
    }

    [Fact]
    public void PlayTimeIsAddedSubmittedOnceAndSetsTheAchievementBands()
    {
        // Each case pairs a stored play time with the expected percentages for rookie, enthusiast,
        // lover and addict.
        foreach ((float previous, int[] percents) in new[] { (300f, new[] { 50, 16, 5, 1 }), (700f, new[] { 100, 38, 12, 3 }),
            (2000f, new[] { 100, 100, 37, 11 }), (6000f, new[] { 100, 100, 100, 33 }), (20000f, new[] { 100, 100, 100, 100 }) })
        {
            // About one second of play is added before StopTimer; the extra second after it checks
            // that nothing is submitted again.
            string run = Play(ToLevel + "1\nwait 1\nCountUp.StopTimer\nwait 1", before: () => PlayerPrefs.SetFloat("finalScore", previous));
            Assert.Equal(1, Count(run, "score submitted: "));
            // The added time must fall between 0.97 and 0.99 seconds, not exactly 1.
            Assert.InRange(PlayerPrefs.GetFloat("finalScore"), previous + 0.97f, previous + 0.99f);
            Assert.Contains($"achievement submitted: rookie {percents[0]}%\nachievement submitted: enthusiast {percents[1]}%\n"
                + $"achievement submitted: lover {percents[2]}%\nachievement submitted: addict {percents[3]}%", run);
        }
    }

    [Fact]
    public void HealthZoneRestoresThePlayersHealthOnly()
    {
        Play(ToLevel + "1\nwait 0.1");
        FPSPlayer player = Get<FPSPlayer>("FPS Player");
        HealthText health = Get<HealthText>("HealthText");
        player.hitPoints = health.healthGui = 40;
        // Sends HealthZone's own Collider first, which must change nothing; then the FPS Player's
        // collider (tagged Player), which restores both values to 100.
        Then("OnTrigger.OnTriggerStay HealthZone");
        Assert.Equal(40, player.hitPoints);
        Then("OnTrigger.OnTriggerStay FPS Player");
        Assert.Equal(100, health.healthGui);
        Assert.Equal(100, player.hitPoints);
    }
}

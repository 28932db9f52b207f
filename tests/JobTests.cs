/*
 * Tests that play the game end to end. Each test boots with Play.Fresh, which wipes saved
 * progress, or with Host.Boot, which keeps it and so checks what was saved. It then sends host
 * commands such as load, tap, contact and wait, in order, so every command acts on the scene the
 * earlier ones left. Afterwards it checks AppController fields, named objects, PlayerPrefs, the
 * active scene and the printed output.
 */
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, each through the host as a user plays.</summary>
public class JobTests
{
    [Fact]
    public void StartingASceneSetsItsLevelAndRegistersItsControllers()
    {
        AppController app = null;
        // The boot runs inside Capture so that its printed lines can be counted: Assert.Single
        // below requires Music to start exactly once.
        var output = Play.Capture(() => app = Play.Fresh());
        Assert.Equal(-1, app.currentLevel);
        Assert.True(app.firstTime);
        Assert.All(app.levels, level => Assert.True(level.locked));
        // A fresh run has twelve levels indexed 0 to 11, all locked.
        Assert.Equal(Enumerable.Range(0, 12), app.levels.Select(level => level.index));
        Assert.Contains(GameObject.Find("Actions").GetComponent<Controller>(), app.controllers);
        Assert.Single(Regex.Matches(output, "play Music"));

        // Mute is set before loading Level3, so the load must play no music and leave
        // AudioListener.volume at 0, as the last two asserts check.
        app.mute = true;
        output = Play.Run("load Level3");
        Assert.Equal(3, app.currentLevel);
        Assert.False(app.firstTime);
        Assert.Contains(GameObject.Find("Ball").GetComponent<PlayerBallController>(), app.controllers);
        Assert.DoesNotContain("play Music", output);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void LevelSelectionShowsEachSlotAndOpensOnlyOpenLevels()
    {
        var app = Play.Fresh();
        // Level 1 is done with 2 stars in 75 seconds, so its slot shows the time 75 as "01:15:000"
        // (minutes:seconds:milliseconds). It also shows two lit stars and one in starDisable.
        app.levels[0].stars = 2;
        app.levels[0].time = 75;
        app.levels[0].locked = false;
        Play.Run("tap Play");

        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, Enumerable.Range(1, 6).Select(i => Play.Text($"Slot{i}/Number")));
        Assert.Equal("01:15:000", Play.Text("Slot1/Time"));
        // Level 2 has no time, so its slot shows an empty time and hides its Stars group.
        Assert.Equal("", Play.Text("Slot2/Time"));
        Assert.Equal(new[] { new Color(255, 255, 255), new Color(255, 255, 255), app.starDisable },
            Enumerable.Range(1, 3).Select(i => Play.Find($"Slot1/Stars/Star{i}").GetComponent<Image>().color));
        Assert.False(Play.Find("Slot2/Stars").activeSelf);
        // As these asserts show, a slot's lock follows the level before it. Slot2 shows no lock
        // although levels[1].locked is true, because levels[0] is unlocked. Slot3 shows one
        // because levels[1] is locked.
        Assert.False(Play.Find("Slot2/Lock").activeSelf);
        Assert.True(Play.Find("Slot3/Lock").activeSelf);

        // Tapping the locked Slot3 stays on LevsSelection, while Slot2 opens Level2 by the same
        // rule.
        Play.Run("tap Slot3");
        Assert.Equal("LevsSelection", Play.Scene);
        Play.Run("tap Slot2");
        Assert.Equal("Level2", Play.Scene);
    }

    [Fact]
    public void PagingMovesOnlyWhileTheProbedLevelIsOpenAndNumbersTheNextPage()
    {
        var app = Play.Fresh();
        Play.Run("tap Play", "tap Next");
        // With every level locked, Next stays on page 0, and both arrows take arrowDisable.
        Assert.Equal(0, app.currentLSPage);
        Assert.Equal(app.arrowDisable, Play.Find("Next").GetComponent<Image>().color);
        Assert.Equal(app.arrowDisable, Play.Find("Prev").GetComponent<Image>().color);

        foreach (var level in app.levels.Take(6))
            level.locked = false;
        // With levels 1 to 6 unlocked, Next opens page 1 with levels 7 to 12. Prev turns white,
        // and Next stays disabled because levels[11] is still locked.
        Play.Run("tap Next");
        Assert.Equal(1, app.currentLSPage);
        Assert.Equal(new[] { "7", "8", "9", "10", "11", "12" }, Enumerable.Range(1, 6).Select(i => Play.Text($"Slot{i}/Number")));
        Assert.False(Play.Find("Slot1/Lock").activeSelf);
        Assert.True(Play.Find("Slot2/Lock").activeSelf);
        Assert.Equal(app.arrowDisable, Play.Find("Next").GetComponent<Image>().color);
        Assert.Equal(new Color(1, 1, 1), Play.Find("Prev").GetComponent<Image>().color);

        // Slot2 is level 8, and levels[6] before it is locked. Slot1 is level 7, and levels[5]
        // before it is open, so Level7 loads.
        Play.Run("tap Slot2");
        Assert.Equal("LevsSelection", Play.Scene);
        Play.Run("tap Slot1");
        Assert.Equal("Level7", Play.Scene);
        // A reboot without clearing still reports page 1, so the page is kept across boots.
        Assert.Equal(1, Host.Boot().currentLSPage);

        // Three pages, the last one short: an arrow probes the last level before the page it opens.
        app = Play.Fresh(a => a.levels = Enumerable.Range(0, 15).Select(i => new AppController.Level()).ToArray());
        foreach (var level in app.levels.Take(6))
            level.locked = false;
        // The first Next probes levels[5], which is open, and moves to page 1. The second probes
        // levels[11], which is locked, so it stays on page 1.
        Play.Run("tap Play", "tap Next", "tap Next");
        Assert.Equal(1, app.currentLSPage);
        Assert.Equal(app.arrowDisable, Play.Find("Next").GetComponent<Image>().color);
        foreach (var level in app.levels.Take(12))
            level.locked = false;
        // With levels[11] unlocked, Next reaches page 2, which holds levels 13 to 15 in slots 1 to
        // 3.
        Play.Run("tap Next");
        Assert.Equal(2, app.currentLSPage);
        // Slot1 opens because levels[11] is unlocked. Slots 4 and 6 lie past level 15, so they
        // show a lock and an empty time.
        Assert.Equal((false, true, true, ""), (Play.Find("Slot1/Lock").activeSelf, Play.Find("Slot4/Lock").activeSelf, Play.Find("Slot6/Lock").activeSelf, Play.Text("Slot6/Time")));
    }

    [Fact]
    public void ATapStartsTheLevelAndTheBallsJumpOnlyAfterLanding()
    {
        var app = Play.Fresh();
        // The first tap only starts the level: it unpauses and removes TapToStart, but the ball
        // does not move yet.
        Play.Run("load Level1", "tap Screen");
        var ball = GameObject.Find("Ball").GetComponent<Rigidbody2D>();
        Assert.False(app.paused);
        Assert.Null(GameObject.Find("TapToStart"));
        Assert.Equal(new Vector2(0, 0), ball.velocity);

        // Both balls touch Platform before the tap, so the tap makes them jump. Each gets the
        // velocity (1.2, 4), and the Magnet sits 0.5 to the right of Ball.
        Play.Run("contact OnCollisionEnter2D Ball Platform", "contact OnCollisionEnter2D Ball2 Platform", "tap Screen");
        Assert.Equal(1.2f, ball.velocity.x, 4);
        Assert.Equal(4f, ball.velocity.y, 4);
        Assert.Equal(ball.velocity, GameObject.Find("Ball2").GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(ball.transform.position.x + 0.5f, GameObject.Find("Magnet").transform.position.x);

        // A Bumper contact sets the ball spinning at 90.
        Play.Run("contact OnCollisionEnter2D Bumper Ball");
        Assert.Equal(90, ball.angularVelocity);

        // A speed of 50 is capped to 10 on the next step while keeping its direction: (30, 40) /
        // 50 * 10 = (6, 8).
        ball.velocity = new Vector2(30, 40);
        Play.Run("wait 0.1");
        Assert.Equal(new Vector2(6, 8).x, ball.velocity.x, 4);
        Assert.Equal(10, ball.velocity.magnitude, 4);
    }

    [Fact]
    public void TheLevelsWorldRunsWhileItIsPlayed()
    {
        // The background color of levels[1] is set before boot, so Level2 must show it.
        var app = Play.Fresh(a => a.levels[1].bgColor = new Color(0.2f, 0.4f, 0.6f));
        Play.Run("load Level2", "tap Screen", "wait 3");
        Assert.Equal(3, app.currentTime);
        Assert.Equal("00:03:000", Play.Text("Time"));
        Assert.Equal("LEVEL 2", Play.Text("LevelLabel"));
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f), GameObject.Find("Background").GetComponent<SpriteRenderer>().color);
        // The expected size works out as 1024 / 200 / (720 / 1280) = 5.12 / 0.5625 ≈ 9.1022.
        Assert.Equal(1024 / 200f / (720 / 1280f), GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize, 4);
        // After 3 seconds of play, the moving parts must have passed these positions and angle.
        Assert.True(GameObject.Find("Elevator").transform.position.y > 14);
        Assert.True(GameObject.Find("Transporter").transform.position.x > 16);
        Assert.True(GameObject.Find("Rotator").transform.eulerAngles.z > 2.9f);

        // A ball contact removes the Vaporizer.
        Play.Run("contact OnCollisionEnter2D Ball Vaporizer");
        Assert.Null(GameObject.Find("Vaporizer"));
    }

    [Fact]
    public void APickedStarFliesToItsSlotAndFillsIt()
    {
        var app = Play.Fresh();
        Play.Run("load Level1", "tap Screen", "contact OnTriggerEnter2D Ball Star1");
        var star = GameObject.Find("Star1");
        // The picked star counts once and is marked in takenStars. Its collider is turned off, so
        // a second contact cannot count it again.
        Assert.Equal(1, app.currentStars);
        Assert.True(app.takenStars[0]);
        Assert.True(star.GetComponent<Animator>().enabled);
        Assert.False(star.GetComponent<Collider2D>().enabled);
        // nextBallPos holds the positions the ball returns to, and the next test relies on entry
        // 0.
        Assert.Equal(new Vector3(8, 0, 0), app.nextBallPos[0]);
        Assert.Equal(new Vector3(28, 0, 0), app.nextBallPos[2]);

        // At 0.6 seconds the star is still in flight. By 1.6 seconds it is hidden, the first
        // StarSlots slot is hidden, and the second slot is still shown.
        Play.Run("wait 0.6");
        Assert.InRange(star.transform.position.x, 1.5f, 9.5f);
        Play.Run("wait 1");
        Assert.False(star.activeSelf);
        Assert.False(Play.Find("StarSlots/Slot1").activeSelf);
        Assert.True(Play.Find("StarSlots/Slot2").activeSelf);
    }

    [Fact]
    public void GameOverCountsDownAndTheVideoGoesOnFromTheLastSavePoint()
    {
        var app = Play.Fresh();
        // The wait lets the star's flight end before the ball falls into DeadZone.
        Play.Run("load Level1", "tap Screen", "contact OnTriggerEnter2D Ball Star1", "wait 1", "contact OnTriggerEnter2D Ball DeadZone");
        Assert.True(app.paused);
        // Game over pauses and counts down from 3, offering Video and hiding Restart. One second
        // later the counter reads 2.
        Assert.Equal("3", Play.Text("CounterText"));
        Assert.True(Play.Find("GameOverPanel(Clone)/Video").activeSelf);
        Assert.False(Play.Find("GameOverPanel(Clone)/Restart").activeSelf);
        Play.Run("wait 1");
        Assert.Equal("2", Play.Text("CounterText"));

        // The video ends Finished, as the stub's default result. It closes the panel and puts the
        // ball back at nextBallPos[0], (8, 0, 0), keeping the star already taken.
        Play.Run("tap Video");
        Assert.Null(GameObject.Find("GameOverPanel(Clone)"));
        Assert.Equal(new Vector3(8, 0, 0), GameObject.Find("Ball").transform.position);
        Assert.Null(GameObject.Find("Star1"));
        Assert.Equal(1, app.currentStars);

        // After a second death and 3.5 seconds, Video is hidden. Restart then brings Star1 back
        // and puts the ball at the origin.
        Play.Run("contact OnTriggerEnter2D Ball DeadZone", "wait 3.5");
        Assert.False(Play.Find("GameOverPanel(Clone)/Video").activeSelf);
        Play.Run("tap Restart");
        Assert.NotNull(GameObject.Find("Star1"));
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Ball").transform.position);
        Play.Run("contact OnTriggerEnter2D Ball DeadZone", "tap Levels");
        Assert.Equal("LevsSelection", Play.Scene);
    }

    [Fact]
    public void CompletingALevelWithThreeStarsSavesItAndShowsThePanel()
    {
        var app = Play.Fresh();
        // Complete(1, 3) loads Level1, starts it, takes Star1 to Star3, waits 2 seconds and enters
        // EndZone.
        var output = Play.Run(Play.Complete(1, 3));
        var level = app.levels[0];
        Assert.Equal(3, level.stars);
        // The level keeps the run's time and is unlocked. The save under app.key, read back from
        // PlayerPrefs, contains "stars":3.
        Assert.Equal(app.currentTime, level.time);
        Assert.False(level.locked);
        Assert.Contains("\"stars\":3", PlayerPrefs.GetString(app.key));
        Assert.Equal(app.GetTime(level.time), Play.Text("TimeText"));
        // The panel's stars all start hidden. StarsSound plays rather than DoneSound, Next is
        // offered, NewLevels is not, and no game over follows the EndZone.
        Assert.All(Enumerable.Range(1, 3), i => Assert.False(Play.Find($"LevelCompletePanel(Clone)/Stars/Star{i}").activeSelf));
        Assert.Contains("play StarsSound", output);
        Assert.DoesNotContain("play DoneSound", output);
        Assert.True(Play.Find("LevelCompletePanel(Clone)/Next").activeSelf);
        Assert.False(Play.Find("LevelCompletePanel(Clone)/NewLevels").activeSelf);
        Assert.Null(GameObject.Find("GameOverPanel(Clone)"));
    }

    [Fact]
    public void SettingsPauseTheGameAndToggleTheSound()
    {
        var app = Play.Fresh();
        // Pause sets paused and a timeScale of 0, and the Sound button starts on the sndOn sprite.
        Play.Run("load Level1", "tap Pause");
        Assert.True(app.paused);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("sndOn", GameObject.Find("Sound").GetComponent<Image>().sprite.name);

        // Sound mutes, silences AudioListener, swaps the sprite to sndOff and saves "mute":true.
        Play.Run("tap Sound");
        Assert.True(app.mute);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("sndOff", GameObject.Find("Sound").GetComponent<Image>().sprite.name);
        Assert.Contains("\"mute\":true", PlayerPrefs.GetString(app.key));

        // Close undoes the pause and removes the menu, and Home leads to Lobby.
        Play.Run("tap Close");
        Assert.False(app.paused);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("SettingsMenu(Clone)"));
        Play.Run("tap Pause", "tap Home");
        Assert.Equal("Lobby", Play.Scene);
    }

    [Fact]
    public void NewGameResetsProgressAndShowsOnlyOnAFirstScreenWithLevelOneDone()
    {
        var app = Play.Fresh();
        // A fresh run has level 1 locked, so NewGame is absent.
        Assert.Null(GameObject.Find("NewGame"));
        app.levels[0].locked = false;
        app.levels[0].stars = 3;
        app.currentLSPage = 1;
        app.Save();

        // After a saved finish of level 1 and a reboot, NewGame appears. Once the player leaves
        // the first screen and comes back, it is gone.
        Host.Boot();
        Assert.NotNull(GameObject.Find("NewGame"));
        Play.Run("tap Play", "tap Back");
        Assert.Null(GameObject.Find("NewGame"));

        app = Host.Boot();
        // NewGame opens LevsSelection and resets level 1 and the page. It also saves that reset,
        // since "stars":3 is no longer stored.
        Play.Run("tap NewGame");
        Assert.Equal("LevsSelection", Play.Scene);
        Assert.Equal((0, true, 0), (app.levels[0].stars, app.levels[0].locked, app.currentLSPage));
        Assert.DoesNotContain("\"stars\":3", PlayerPrefs.GetString(app.key));
    }

    [Fact]
    public void MoreLevelsOpensTheConfiguredAddress()
    {
        Play.Fresh(app => app.url = "http://localhost/more-levels");
        Assert.Contains("open http://localhost/more-levels", Play.Run("tap MoreLevels"));
    }

    [Fact]
    public void AnInterstitialShowsNoMoreOftenThanBannerEvery()
    {
        Play.Fresh(app => app.bannerEvery = 100);
        // With bannerEvery at 100, the first level opened after 2 seconds loads an interstitial
        // and shows it exactly once.
        var output = Play.Run("wait 2", "tap Play", "tap Slot1");
        Assert.Contains("IntestitialLoaded", output);
        Assert.Single(Regex.Matches(output, "interstitial .* shown"));

        // The restart soon after loads another interstitial but shows none.
        output = Play.Run("contact OnTriggerEnter2D Ball DeadZone", "tap Restart");
        Assert.Contains("IntestitialLoaded", output);
        Assert.DoesNotContain("shown", output);
    }

    [Fact]
    public void ProgressSurvivesARestartUntilCleared()
    {
        var app = Play.Fresh();
        app.levels[2].stars = 2;
        app.levels[2].time = 42;
        app.levels[1].locked = false;
        app.mute = true;
        app.currentLSPage = 1;
        // Stars, time, lock, mute and page are saved, then restored by a reboot without clearing.
        // The restored mute sets the volume to 0.
        app.Save();

        app = Host.Boot();
        Assert.Equal((2, 42, false), (app.levels[2].stars, app.levels[2].time, app.levels[1].locked));
        Assert.Equal((true, 1), (app.mute, app.currentLSPage));
        Assert.Equal(0, AudioListener.volume);
        // The page goes back to 0 so that Slot3 is level 3, whose 42 seconds show as "00:42:000".
        app.currentLSPage = 0;
        Play.Run("tap Play");
        Assert.Equal("00:42:000", Play.Text("Slot3/Time"));

        // Play.Fresh clears all of it back to the defaults.
        app = Play.Fresh();
        Assert.Equal((0, 0, true), (app.levels[2].stars, app.levels[2].time, app.levels[1].locked));
        Assert.Equal((false, 0), (app.mute, app.currentLSPage));
    }

    [Fact]
    public void Benchmark03SpawnsItsLabelsOfEitherKind()
    {
        Play.Fresh();
        Play.Run("load Benchmark03");
        // Benchmark03 spawns 12 TextMeshPro labels and 12 TextMesh labels, each reading "@". Each
        // TextMesh renders with its font's material.
        var labels = Object.FindObjectsOfType<TextMeshPro>();
        Assert.Equal(12, labels.Length);
        Assert.All(labels, label => Assert.Equal("@", label.text));
        var legacy = Object.FindObjectsOfType<TextMesh>();
        Assert.Equal(12, legacy.Length);
        Assert.All(legacy, label => Assert.Equal(("@", label.font.material), (label.text, label.GetComponent<Renderer>().sharedMaterial)));
    }

}

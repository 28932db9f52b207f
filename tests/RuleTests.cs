/*
 * Tests drive a fresh game through the Play helper. Play.Fresh builds the app state, optionally
 * adjusted by a callback before it is used. Play.Run feeds scripted steps such as load, tap,
 * contact and wait, and returns text that the tests search. Objects are then looked up by name to
 * check level lookup, time text, completion results, jump limits, moving platforms, vaporizers and
 * the ad fallback path.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void LevelNumbersAreOneBasedAndTimesReadAsMinutesSecondsAndMillis()
    {
        var app = Play.Fresh();
        // GetLevel is one-based over twelve levels, so 0 and 13 both give null.
        Assert.Null(app.GetLevel(0));
        Assert.Same(app.levels[0], app.GetLevel(1));
        Assert.Same(app.levels[11], app.GetLevel(12));
        Assert.Null(app.GetLevel(13));
        Assert.Null(app.GetCurrentLevel());
        Assert.Equal("01:15:000", app.GetTime(75));
        Assert.Equal("10:00:000", app.GetTime(600));
        // A nonzero delayTime changes the reading. With 0.25, an input of 5 shows 2.750 seconds.
        app.delayTime = 0.25f;
        Assert.Equal("00:02:750", app.GetTime(5));
    }

    [Fact]
    public void LevelCompleteKeepsTheBestAndUnlocksOnlyOnThreeStars()
    {
        var app = Play.Fresh();
        var level = app.levels[0];
        // Two stars are recorded but leave the level locked, and the game-over panel appears
        // instead of the completion panel.
        Play.Run(Play.Complete(1, 2));
        Assert.Equal((2, 0, true), (level.stars, level.time, level.locked));
        Assert.NotNull(GameObject.Find("GameOverPanel(Clone)"));
        Assert.Null(GameObject.Find("LevelCompletePanel(Clone)"));

        // The stored time of 1 survives the three-star run. A later one-star run does not lower
        // the stars.
        level.time = 1;
        Play.Run(Play.Complete(1, 3));
        Assert.Equal((3, 1, false), (level.stars, level.time, level.locked));
        Play.Run(Play.Complete(1, 1));
        Assert.Equal(3, level.stars);

        // Completing level 12, the last one, shows NewLevels and hides Next.
        Play.Run(Play.Complete(12, 3));
        Assert.True(Play.Find("LevelCompletePanel(Clone)/NewLevels").activeSelf);
        Assert.False(Play.Find("LevelCompletePanel(Clone)/Next").activeSelf);
    }

    [Fact]
    public void JumpsStopAtMaxJumpsAndLaterOnesFollowTheForceRule()
    {
        Play.Fresh();
        // Four taps in all, yet only two jump sounds play.
        var output = Play.Run("load Level1", "tap Screen", "contact OnCollisionEnter2D Ball Platform", "tap Screen", "tap Screen", "tap Screen");
        var velocity = GameObject.Find("Ball").GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(2, Regex.Matches(output, "play JumpSound").Count);
        Assert.Equal(1.2f + 0.272f, velocity.x, 4);
        Assert.Equal(4f + 2.08f, velocity.y, 4);
    }

    [Fact]
    public void MovingPlatformsTurnAtTheirBoundsAndVaporizersFadeThenHide()
    {
        Play.Fresh(app =>
        {
            app.levels[0].elevatorMaxHeight = 1;
            app.levels[0].transporterMaxDistance = 17;
            app.levels[0].vaporizeHit = 2;
        });
        Play.Run("load Level1");
        float[] heights = new float[60], distances = new float[60];
        // Sixty samples about one 60 fps frame apart, long enough to see each platform reach its
        // bound and turn back.
        for (int i = 0; i < 60; i++)
        {
            Play.Run("wait 0.0167");
            heights[i] = GameObject.Find("Elevator").transform.position.y;
            distances[i] = GameObject.Find("Transporter").transform.position.x;
        }
        Assert.InRange(heights.Max(), 1f, 1.09f);
        Assert.InRange(heights.Skip(20).Min(), -0.09f, 0f);
        Assert.InRange(distances.Max(), 17f, 17.09f);
        Assert.InRange(distances.Skip(20).Min(), 15.91f, 16f);

        Play.Run("contact OnCollisionEnter2D Ball Vaporizer");
        // The first of two hits fades the alpha to 127/255. The second makes the object inactive,
        // so Find returns null.
        Assert.Equal(127 / 255f, GameObject.Find("Vaporizer").GetComponent<SpriteRenderer>().color.a, 4);
        Play.Run("contact OnCollisionEnter2D Ball Vaporizer");
        Assert.Null(GameObject.Find("Vaporizer"));
    }

    [Fact]
    public void AFailedAdFallsBackToAVideoAndAFailedVideoShowsTheFailedPanel()
    {
        var app = Play.Fresh(a => a.androidBannerID = "");
        Advertisement.result = ShowResult.Failed;
        // With every ad failing, the interstitial falls back to a video, and that fails too.
        var output = Play.Run("wait 2");
        Assert.Contains("IntestitialFailed", output);
        Assert.Contains("video video Failed", output);
        Assert.False(app.isLoadingAd);
        Assert.Null(app.interstitial);

        // The player collects a star, falls into the dead zone, then taps Video. The scene stays
        // Level1 and the Failed panel replaces Loading.
        Play.Run("load Level1", "tap Screen", "contact OnTriggerEnter2D Ball Star1", "contact OnTriggerEnter2D Ball DeadZone", "tap Video");
        Assert.Equal("Level1", Play.Scene);
        Assert.True(Play.Find("GameOverPanel(Clone)/Failed").activeSelf);
        Assert.False(Play.Find("GameOverPanel(Clone)/Loading").activeSelf);
    }
}

/*
 * Plays whole matches through the engine loop and checks scoring, wickets, milestones, the save-me
 * video offer and pausing. Balls are counted from log lines starting with Ball_Number, so
 * WaitForBall steps frames until a new one is thrown. Bat skips timing by spawning the batted-ball
 * prefab inside a named run zone, or at the duck, while UpdateScore is called directly to add runs
 * or take wickets. Time moves only through Engine.Step and Engine.Run, so every wait is in
 * simulated seconds.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MatchTests : GameTest
{
    static PlayerController Player { get { return PlayerController._obj; } }

    int Throws() { return log.FindAll(l => l.StartsWith("Ball_Number")).Count; }

    void WaitForBall()
    {
        int thrown = Throws();
        // Steps one frame at a time until a further Ball_Number line appears; the loop has no
        // frame limit.
        while (Throws() == thrown) { Engine.Step(); }
    }

    /// <summary>A batted ball put into the named run zone, or at the duck.</summary>
    static void Bat(string zone)
    {
        Transform zones = Find("Runs_container").transform;
        // Stays at the duck's position when no child of Runs_container has the given name, which
        // is how Bat("duck") reaches the duck.
        Vector3 at = Player.duckObject.transform.position;
        for (int i = 0; i < zones.childCount; i++)
        {
            if (zones.GetChild(i).name == zone) { at = zones.GetChild(i).position; }
        }
        Object.Instantiate(Player.ballObject_Bat, at, Quaternion.identity);
        Engine.Step();
    }

    [Fact]
    public void ATimedTapHitsTheBallAndAMissedBallHitsTheStumps()
    {
        StartMatch(3);
        Assert.Equal("IND", Application.loadedLevelName);
        // The duck is hidden so it cannot catch the ball that is hit.
        Player.duckObject.SetActive(false);
        Tap();
        WaitForBall();
        // The second tap comes 52 frames after the throw, the timing this test uses to meet the
        // ball.
        Engine.Run(52 * Engine.FrameTime);
        Tap();
        Engine.Run(1.5f);
        Assert.Contains(log, l => l.StartsWith("Runs : "));
        Assert.True(GameManager._obj.GAME_SCORE > 0);

        // The next ball gets no tap, so it reaches the stumps and one of the three wickets falls.
        WaitForBall();
        Engine.Run(2);
        Assert.Equal("wickets left : 2", Label("WicketsLeftText"));
    }

    [Fact]
    public void ARunZoneScoresOncePerBallAndThreeSixesInARowReportTheHatTrick()
    {
        StartMatch(3);
        Bat("6");
        Bat("6");
        // Two sixes are not yet a hat-trick; the report appears only after the third in a row.
        Assert.DoesNotContain("achievement ACHIEVEMENT_ID_HATTRICK_SIXES 100", Social.reports);
        Bat("6");
        Assert.Contains("achievement ACHIEVEMENT_ID_HATTRICK_SIXES 100", Social.reports);
        Bat("4");
        // The four breaks the run of sixes, so SIX_COUNT is back to 0.
        Assert.Equal(0, Player.SIX_COUNT);
        Assert.Equal(1, Player.FOUR_COUNT);
        Engine.Run(1);
        // Three sixes and a four: 6 + 6 + 6 + 4 = 22.
        Assert.Equal(22, GameManager._obj.GAME_SCORE);
        Assert.Equal("Score : 22", Label("ScoreText"));
    }

    [Fact]
    public void TheDuckCatchesABattedBallForAWicket()
    {
        StartMatch(3);
        Bat("duck");
        Assert.True(Player.b_isCaught);
        Assert.Equal(0, GameManager._obj.GAME_SCORE);
        Assert.Equal("wickets left : 2", Label("WicketsLeftText"));
    }

    [Fact]
    public void AFiftyRunMilestoneBringsFireworksThatGoThreeSecondsLater()
    {
        PlayerPrefs.SetInt("wickets_3", 1000);
        StartMatch(3);
        // 49 runs alone stay below 50, so fireworks appear only after the next single.
        Player.UpdateScore(49, 0);
        Engine.Step();
        Assert.False(Find("Fireworks(Clone)"));
        Player.UpdateScore(1, 0);
        Engine.Step();
        Assert.True(Find("Fireworks(Clone)"));
        // 3.3 seconds covers the three-second lifetime with frames to spare.
        Engine.Run(3.3f);
        Assert.False(Find("Fireworks(Clone)"));
    }

    [Fact]
    public void TheLastWicketOffersAVideoThatGivesWicketsBackOnce()
    {
        StartMatch(3);
        // One wicket per call takes all three.
        for (int i = 0; i < 3; i++) { Player.UpdateScore(0, 1); }
        Engine.Run(2.1f);
        Assert.True(Find("SaveMeScreen"));
        // The offer gives back two wickets, as the label and then WicketsLeftText show.
        Assert.Equal("Get 2 more wickets", Label("SaveMeText"));
        Click("WatchVideo");
        Assert.Equal("wickets left : 2", Label("WicketsLeftText"));
        // With the offer already used, losing the two restored wickets ends the match.
        Player.UpdateScore(0, 2);
        Engine.Run(2.1f);
        Assert.Equal("GameOverScene", Application.loadedLevelName);
        Click("Replay");
        Engine.Step();
        Assert.Equal("IND", Application.loadedLevelName);
    }

    [Fact]
    public void WithNoAdReadyTheLastWicketEndsTheMatch()
    {
        StartMatch(1);
        // Set after the match starts, so only the save-me offer finds no ad.
        Advertisement.noFill = true;
        Player.UpdateScore(0, 1);
        Engine.Run(2.1f);
        Assert.Equal("GameOverScene", Application.loadedLevelName);
    }

    [Fact]
    public void BackPausesAndResumesAndGivesUpTheSaveMeScreen()
    {
        StartMatch(1);
        Back();
        Assert.True(GameManager._obj.b_isGamePaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find("PauseScreen"));
        Back();
        Assert.False(GameManager._obj.b_isGamePaused);
        Assert.Equal(1f, Time.timeScale);
        Player.UpdateScore(0, 1);
        Engine.Run(2.1f);
        // While the save-me screen shows, Back ends the match instead of waiting on the offer.
        Back();
        Assert.Equal("GameOverScene", Application.loadedLevelName);
        Assert.False(GameManager._obj.b_isSaveMeScreen);
    }
}

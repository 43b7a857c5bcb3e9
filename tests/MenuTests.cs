/*
 * Checks the intro, leaderboard, game-over and remote-data flows against the shared server. Each
 * test loads a scene, feeds input through the GameTest helpers and reads results from PlayerPrefs,
 * on-screen labels and the captured log, where server replies are also written. Engine.Run(0.2f)
 * after a scene load gives server requests time to finish before assertions. The last test calls
 * the aspect-ratio helper alone, with no scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void ANameNeedsThreeLettersAndIsCleanedOfBadWordsIncludingTheServersList()
    {
        Load("IntroScene");
        Engine.Run(0.2f);
        // Two letters are too few: Continue stays hidden and the Required hint shows.
        Type("Ab");
        Assert.False(Scenes.buttons["Continue"].gameObject.activeSelf);
        Assert.True(Find("Required"));
        Type("Stupid Raj");
        Assert.True(Find("Continue"));
        Click("Continue");
        // The stored name is lower-cased with the bad word replaced, while the welcome label
        // capitalises each word.
        Assert.Equal("super raj", PlayerPrefs.GetString("m_pname"));
        Assert.Equal("Welcome, Super Raj", Label("WelcomeText"));

        Click("EditName");
        // With leading spaces the stored name becomes the placeholder ??? instead of the typed
        // word.
        Type("   raj");
        Click("Continue");
        Assert.Equal("???", PlayerPrefs.GetString("m_pname"));

        // the server's "dumb" maps to "leaf", a replacement that the built-in list already has
        Click("EditName");
        Type("dumb raj");
        Click("Continue");
        Assert.Equal("leaf raj", PlayerPrefs.GetString("m_pname"));

        // the list is fetched once a session, so its words must still apply on a later intro
        Load("IntroScene");
        Click("EditName");
        Type("dumb raj");
        Click("Continue");
        Assert.Equal("leaf raj", PlayerPrefs.GetString("m_pname"));
    }

    [Fact]
    public void AStoredNameOfAnUnregisteredPlayerIsRegisteredAtLaunch()
    {
        PlayerPrefs.SetString("m_pname", "tester");
        Load("IntroScene");
        Engine.Run(0.2f);
        // The register request sends the device id as uid together with the stored name, and
        // P_REGISTEREDUSER is then set to 1.
        Assert.Contains(log, l => l.EndsWith("register  : {\"uid\":\"" + SystemInfo.deviceUniqueIdentifier + "\",\"pName\":\"tester\"}"));
        Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
    }

    [Fact]
    public void RegisteringSubmitsTheStoredBestOfEachLevelWhichTheLeaderboardShows()
    {
        PlayerPrefs.SetInt("wickets_3", 75);
        Load("IntroScene");
        Type("tester");
        Click("Continue");
        Engine.Run(0.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
        // Registering submits one score per level, three in all, each answered with result true.
        Assert.Equal(3, log.FindAll(l => l.Contains("score update success") && l.EndsWith("{\"result\":true}")).Count);

        // WICKETS_SELECTED chooses which level's board Leaderboard shows, here the one holding the
        // stored 75.
        GameManager._obj.WICKETS_SELECTED = 3;
        Click("Leaderboard");
        Engine.Step();
        Assert.Contains(". tester 75", Label("LeaderboardText"));

        Back();
        Click("EditName");
        Type("tester two");
        Click("Continue");
        Engine.Run(0.2f);
        // A second registration sends the stored dId instead of uid, and the board then lists the
        // new name with the same best.
        Assert.Contains(log, l => l.EndsWith("register  : {\"dId\":\"" + PlayerPrefs.GetString("m_did") + "\",\"pName\":\"tester two\"}"));
        Click("Leaderboard");
        Engine.Run(0.2f);
        Assert.Contains(". tester two 75", Label("LeaderboardText"));
    }

    [Fact]
    public void RemoteDataSetsTheValuesAndFillsTheMoreGamesGrid()
    {
        Load("IntroScene");
        Engine.Run(0.2f);
        // These values come from the server's remote data; the grid gets one strip per game, named
        // by its id.
        Assert.Equal("Enjoying the game? Rate it!", ThirdParties.i.RateUsText);
        Transform grid = Find("MoreGamesGrid").transform;
        Assert.Equal(3, grid.childCount);
        Transform strip = grid.GetChild(1);
        Assert.Equal("2", strip.name);
        Assert.Equal("Boundary Dash", strip.GetChild(1).GetComponent<Text>().text);
        Assert.Equal(1, strip.GetChild(0).GetComponent<Image>().sprite.texture.width);
        strip.GetComponent<Button>().onClick.Invoke();
        // Clicking a strip opens that game's link through OpenURL.
        Assert.Contains("OpenURL: https://example.com/games/2", log);
    }

    [Fact]
    public void ARemoteDataErrorKeepsTheDefaults()
    {
        // Appending a path the server does not serve makes the remote-data request fail.
        Scenes.serverUrl += "/missing";
        Load("IntroScene");
        Engine.Run(0.2f);
        Assert.Equal(string.Empty, ThirdParties.i.RateUsText);
        Assert.Equal(0, ThirdParties.i.TotalNumberOfGames);
        Assert.Contains(log, l => l.StartsWith("Remote data error"));
    }

    [Fact]
    public void BackClosesTheOpenOverlayBeforeLeavingTheGameOverScreen()
    {
        Load("GameOverScene");
        Click("MoreGames");
        Back();
        // Each Back closes only the topmost overlay: More Games first, then the leaderboard, which
        // is hidden by scaling it to 0 across.
        Assert.False(ButtonHandler._obj.b_isMoreGamesOn);
        Click("Leaderboard");
        Back();
        Assert.False(ButtonHandler._obj.b_isLeaderboardOpen);
        Assert.Equal(0f, Find("LeaderboardPanel").transform.localScale.x);
        Assert.Equal("GameOverScene", Application.loadedLevelName);
        // With no overlay open, Back leaves the game-over screen for the intro.
        Back();
        Assert.Equal("IntroScene", Application.loadedLevelName);
    }

    [Fact]
    public void BackAtHomeShowsALoadedInterstitialThenAsksBeforeQuitting()
    {
        Load("IntroScene");
        // A play count of 3 makes the game-over scene load an interstitial, as the next assertion
        // checks.
        GameManager._obj.gamePlayCount = 3;
        Load("GameOverScene");
        Assert.True(ThirdParties.i.b_isInterstitialLoaded);
        Click("Home");
        Engine.Step();
        // The first Back at home shows the loaded ad instead of the quit alert; only the second
        // Back asks before quitting.
        Back();
        Assert.Contains("ad: video watched", log);
        Assert.DoesNotContain(log, l => l.StartsWith("alert"));
        Back();
        Assert.Contains("alert: Exit Game? Are you sure? [Quit] [Cancel]", log);
        // The alert's buttons are answered by calling the manager's handler with the button label;
        // only Quit sets Engine.quit.
        EtceteraAndroidManager.alertButtonClicked("Cancel");
        Assert.False(Engine.quit);
        EtceteraAndroidManager.alertButtonClicked("Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void GameOverShowsTheStarsForTheScoreAndTheBestScores()
    {
        Load("IntroScene");
        GameManager._obj.GAME_SCORE = 160;
        GameManager._obj.WICKETS_SELECTED = 3;
        PlayerPrefs.SetInt("wickets_1", 12);
        PlayerPrefs.SetInt("wickets_3", 160);
        Load("GameOverScene");
        // A score of 160 earns three of five stars: Star1 to Star3 exist and Star4 and Star5 do
        // not.
        for (int star = 1; star <= 5; star++) { Assert.Equal(star <= 3, (bool)Find("Star" + star)); }
        Assert.Equal("160", Label("CurrentScore"));
        // bestScore_1 shows the stored one-wicket best, 12.
        Assert.Equal("Best : 12", Label("bestScore_1"));
        Assert.Equal("Score with 3 wickets", Label("SelectedWicketText"));
    }

    [Fact]
    public void TheSoundButtonSwitchesTheSoundOffAndOn()
    {
        Load("GameOverScene");
        // Each click switches the volume between 0 and 1 and swaps which of the on and off icons
        // exists.
        Click("Sound");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Find("off"));
        Assert.False(Find("on"));
        Click("Sound");
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(Find("on"));
    }

    [Fact]
    public void RateNowOpensTheStorePageAfterTheThirdMatch()
    {
        Load("IntroScene");
        // A play count of 3 makes the rate popup scale in within 1.6 seconds of the game-over
        // screen loading.
        GameManager._obj.playCount = 3;
        Load("GameOverScene");
        Engine.Run(1.6f);
        Assert.Equal(1f, Find("RatePopup").transform.localScale.x);
        // Rate Now opens the store page, stores RATED as 1 and removes the popup within 0.6
        // seconds.
        Click("RateNow");
        Engine.Run(0.6f);
        Assert.Contains("OpenURL: market://details?id=com.telretix.modicricket", log);
        Assert.Equal(1, PlayerPrefs.GetInt("RATED"));
        Assert.False(Find("RatePopup"));
    }

    [Fact]
    public void AspectRatioIsInLowestTerms()
    {
        // 1024 and 768 divided by their greatest common divisor, 256, give 4 and 3.
        Assert.Equal(new Vector2(4, 3), AspectRatio.GetAspectRatio(1024, 768));
    }
}

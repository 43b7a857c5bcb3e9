/*
 * Keeps one long-lived instance that holds state shared across scenes (score, wicket choice, team,
 * name and UI flags), reports score-based achievements through ThirdParties.i, and maps the Escape
 * key to the right action for whichever scene is loaded. Awake keeps the first instance and
 * destroys any later copy, so other scripts read and write this state through GameManager._obj. On
 * Escape, each menu scene closes an open overlay first and only then changes scene, while the
 * eight team scenes either leave the save-me screen or toggle pause. PauseGame and ResumeGame
 * switch Time.timeScale between 0 and 1.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{

    public static GameManager _obj;
    public int GAME_SCORE;
    public int WICKETS_SELECTED;
    public Vector2 SCREEN_SIZE;
    public int BALL_NUMBER;
    public bool b_IsLoaderShown;
    public bool b_isGamePaused;
    public int TOTAL_GAME_SCORE;
    public int GAME_SCORE_NEW;
    public bool m_isEnterNameOn;
    public bool m_isBadWordsFetched;
    public bool b_updateShown;
    public int gamePlayCount;
    public bool b_editName;
    public string SELECTED_TEAM=string.Empty;
    public String TEAM_NAME = string.Empty;
    public static string BUNDLE_ID = "com.telretix.modicricket";
    /// <summary>
    /// Star thresholds for 1, 3 and 5 wickets, read by GameOver.GetStarCount; each array rises, and
    /// meeting the value at index i earns i+1 stars.
    /// </summary>
    public int[] WICKET_STAR_1 = { 10, 25, 50, 100, 150 };
    public int[] WICKET_STAR_3 = { 30, 75, 150, 300, 450 };
    public int[] WICKET_STAR_5 = { 50, 125, 250, 500, 1050 };
    public int BALLS_FACED;
    public int rateUsPopupCount;
    public bool b_isRatePopupShown;
    public String CURRENT_SCREEN = String.Empty;
    
    public int playCount;
    public bool b_installApp;
    public int LEVEL_NUMBER = 1;

    public string USER_NAME = String.Empty;
    public string m_userName = String.Empty;
    public int maxNameLength = 11;
    public bool b_isSaveMeScreen;
    public int saveMeWickets = 1;
    public string currentPkgID = string.Empty;
    public int SCORE_LIMIT = 50;
    void Awake()
    {

        // Read before the duplicate check, so even a copy about to be destroyed loads it;
        // PlayerPrefs.GetInt returns 0 when the key has never been saved.
        TOTAL_GAME_SCORE = PlayerPrefs.GetInt("TOTAL_GAME_SCORE");
       
        // A Unity object tests false once destroyed, so a new instance takes over only when no
        // live one exists; a copy created by reloading a scene is destroyed and the first keeps
        // its state.
        if (_obj)
        {
            Destroy(gameObject);
        }
        else
        {
            _obj = this;
            DontDestroyOnLoad(this);
        }

        // Sits outside the if/else, so it runs for every instance; the false argument turns Unity
        // Ads test mode off.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);

    }

    /// <summary>
    /// Only counts of exactly 3 or 6 report anything; any other count does nothing.
    /// </summary>
    public void ACH_HattrickFour(int count)
    {
        if (count == 3)
        {
            ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_HATTRICK_FOURS", "Hat Trick - Fours", 20);
        }
        else if (count == 6)
        {
            ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_DOUBLE_HATTRICK_FOURS", "Double Hat Trick - Fours", 40);
        }

    }
    public void ACH_HattrickSix(int count)
    {
        if (count == 3)
        {
            ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_HATTRICK_SIXES", "Hat Trick - Sixes", 20);
        }
        else if (count == 6)
        {
            ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_DOUBLE_HATTRICK_SIXES", "Double Hat Trick - Sixes", 40);
        }
    }

    public void ACH_25Fours() { ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_25_FOURS", "25+ Fours", 40); }
    public void ACH_25Sixes() { ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_25_SIXES", "25+ Sixes", 40); }
   

    /// <summary>
    /// The else-if chain reports only the highest bracket reached, e.g. a score of 250 fails the
    /// checks above 499, 399 and 299, then passes the check above 199 and reports only the double
    /// ton; scores under 100 report nothing.
    /// </summary>
    public void ACH_GameScore()
    {
        if (GAME_SCORE > 499)
        {
            ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_FIVE_TON", "Five Ton of Score", 200);
        }
        else if (GAME_SCORE > 399)
        {
            ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_QUAD_TON", "Quad Ton of Score", 160);
        }
        else if (GAME_SCORE > 299)
        {
            ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_TRIPLE_TON", "Triple Ton of Score", 120);
        }
        else if (GAME_SCORE > 199)
        {
            ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_DOUBLE_TON", "Double Ton of Score", 80);
        }
        else if (GAME_SCORE > 99)
        {
            ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_CENTURY", "Century of Score", 40);
        }
    }

    public void ACH_TotalScore()
    {
        ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_MASTER_BLASTER", "Master Blaster", 200);
    }


    // Update is called once per frame
    void Update()
    {
        // On Android, Unity delivers the back button as KeyCode.Escape, so this handler is the
        // back navigation for every scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.loadedLevelName == "GameOverScene")
            {
                if (ButtonHandler._obj.b_isMoreGamesOn)
                {
                    ButtonHandler._obj.HideScrollView();
                }
                else if (ButtonHandler._obj.b_isLeaderboardOpen)
                {
                    LeaderboardData._obj.HideLeaderboard();
                }
                else
                {
                    Application.LoadLevel("IntroScene");
                }
            }
            else if (Application.loadedLevelName == "IND" || Application.loadedLevelName == "AUS" || Application.loadedLevelName == "ENG" || Application.loadedLevelName == "NZ" || Application.loadedLevelName == "SL" || Application.loadedLevelName == "SA" || Application.loadedLevelName == "WI" || Application.loadedLevelName == "PAK")
            {
                // The save-me screen takes priority: the flag is cleared and sounds stopped before
                // going to game over; otherwise b_isGamePaused decides whether PlayerController
                // pauses or resumes.
                if (_obj.b_isSaveMeScreen)
                {
                    _obj.b_isSaveMeScreen = false;
                    SoundManagaer._obj.StopAllSounds();
                    Application.LoadLevel("GameOverScene");
                }
                else
            {
                if (!b_isGamePaused)
                {
                    PlayerController._obj.PauseGame();
                }
                else
                {
                    PlayerController._obj.ResumeGame();
                }
            }
            }
            else if (Application.loadedLevelName == "IntroScene")
            {
                // Overlays close in a fixed order before anything else; when an interstitial is
                // loaded it is shown in place of the exit prompt, so the prompt appears only when
                // no ad is ready.
                if (ButtonHandler._obj.b_isMoreGamesOn)
                {
                    ButtonHandler._obj.HideScrollView();
                }
                else if (ButtonHandler._obj.b_isLeaderboardOpen)
                {
                    ButtonHandler._obj.HideGlobalLeaderboard();
                }
                else if (_obj.m_isEnterNameOn)
                {
                    RegesterUserScreen._obj.HideEnterNameBg();
                }
                else if (ThirdParties.i.b_isInterstitialLoaded)
                {
                    ThirdParties.i.ShowInterstitial();
                }
                else
                {
                    EtceteraAndroid.showAlert("Exit Game?", "Are you sure?", "Quit", "Cancel");
                }
            }
            else if (Application.loadedLevelName == "MatchSelection")
            {
                if (ButtonHandler._obj.b_isMoreGamesOn)
                {
                    ButtonHandler._obj.HideScrollView();
                }
                else
                {
                    Application.LoadLevel("IntroScene");
                }
            }
            else if (Application.loadedLevelName == "HelpScene")
            {
                if (ButtonHandler._obj.b_isMoreGamesOn)
                {
                    ButtonHandler._obj.HideScrollView();
                }
                else
                {
                    Application.LoadLevel("IntroScene");
                }
            }
        }

    }

    public void SetEvents()
    {
    }

    /// <summary>
    /// Only GAME_SCORE is reset; ball, wicket and play counters keep their values.
    /// </summary>
    public void ResetOnReplay()
    {
        GAME_SCORE = 0;
    }

    public void PauseGame()
    {
        // A time scale of 0 freezes time-scaled updates and physics, but Update still runs, so
        // Escape can still resume.
        Time.timeScale = 0;
    }
    public void ResumeGame()
    {
        Time.timeScale = 1;
    }
}

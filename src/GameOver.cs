/*
 * Builds the game-over screen from GameManager state. Awake counts a rate-us opportunity, buckets
 * the score into a range label for the Flurry and Analytics screen events, lights star icons and
 * may request or show an interstitial. Start then sets the banner and sounds, restores normal time
 * and fills the score texts from PlayerPrefs keys of the form "wickets_N". It relies on
 * GameManager._obj, ThirdParties.i and SoundManagaer._obj already existing when the scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.GameCenter;
public class GameOver : MonoBehaviour {
	
	public static GameOver _obj;
	public GameObject starContainer;
	public GameObject soundContainer;
    public GameObject Selected_Wicket_Text;
    public Text cur_score,best_score,besttemp_score;

    void Awake()
    {
        _obj = this;
        GameManager._obj.rateUsPopupCount++;
        int currentScore = GameManager._obj.GAME_SCORE;
        // Stays "0" for zero or negative scores and for anything above 10000; e.g. 37 fails the
        // first two ranges and becomes "26-50".
        string scoreType = "0";
        if (currentScore > 0 && currentScore <= 10)
        {
            scoreType = "1-10";
        }
        else if (currentScore > 10 && currentScore <= 25)
        {
            scoreType = "11-25";
        }
        else if (currentScore > 25 && currentScore <= 50)
        {
            scoreType = "26-50";
        }
        else if (currentScore > 50 && currentScore <= 100)
        {
            scoreType = "51-100";
        }
        else if (currentScore > 100 && currentScore <= 250)
        {
            scoreType = "101-250";
        }
        else if (currentScore > 250 && currentScore <= 500)
        {
            scoreType = "251-500";
        }
        else if (currentScore > 500 && currentScore <= 1000)
        {
            scoreType = "501-1000";
        }
        else if (currentScore > 1000 && currentScore <= 2000)
        {
            scoreType = "1001-2000";
        }
        else if (currentScore > 2000 && currentScore <= 3000)
        {
            scoreType = "2001-3000";
        }
        else if (currentScore > 3000 && currentScore <= 5000)
        {
            scoreType = "3001-5000";
        }
        else if (currentScore > 5000 && currentScore <= 10000)
        {
            scoreType = "Master Blaster";
        }
        ThirdParties.i.FlurryEvents("Modi Cricket " + GameManager._obj.WICKETS_SELECTED + " Wickets score " + scoreType);

        ThirdParties.i.GA_LogScreen("Modi Cricket " + GameManager._obj.WICKETS_SELECTED + " Wickets score "+ scoreType);

        int starCount = GetStarCount();
        Debug.Log("starCount  :  " + starCount);
        // Children are matched by index, so the first starCount children are shown and the rest
        // hidden.
        for (int i = 0; i < starContainer.transform.childCount; i++) { starContainer.transform.GetChild(i).gameObject.SetActive(i < starCount); }
       
        if (GameManager._obj.WICKETS_SELECTED == 1)
        {
            Selected_Wicket_Text.GetComponent<Text>().text = "Score with " + GameManager._obj.WICKETS_SELECTED.ToString() + " wicket";
        }
        else
        {
            Selected_Wicket_Text.GetComponent<Text>().text = "Score with " + GameManager._obj.WICKETS_SELECTED.ToString() + " wickets";
        }
        CheckForInterstitial();
    }

    private void RateMyApp()
	{
	}

	void CheckForInterstitial()
	{

		// With interstitialFrequency 3, a gamePlayCount of 2 requests an ad so it is ready, 3
		// shows it and resets the count to 0; this method never increments the count.
		if (ThirdParties.i.isFullscreenAdActive == 1) {
						if (GameManager._obj.gamePlayCount == ThirdParties.i.interstitialFrequency - 1) {
								ThirdParties.i.RequestInterstitial ();
						} else if (GameManager._obj.gamePlayCount == ThirdParties.i.interstitialFrequency) {
								ThirdParties.i.ShowInterstitial ();
								GameManager._obj.gamePlayCount = 0;
						}
				}
	}
	public void ShowSecondScoreBoard()
	{
		
	}

    void Start()
    {
        if (ThirdParties.i.isBannerActiveOutgame == 1)
        {
            ThirdParties.i.ShowBanner();
        }
        else
        {
            ThirdParties.i.HideBanner();
        }
		

		// The sound container is handed over before toggleSoundButton so the toggle acts on this
		// scene's button.
		SoundManagaer._obj.soundHandler = soundContainer;
		SoundManagaer._obj.toggleSoundButton ();
		SoundManagaer._obj.GameOverSound ();
		// Restores normal speed in case the game ended while paused at time scale 0.
		Time.timeScale = 1;
		SoundManagaer._obj.StopModiStartSound ();
		
        cur_score.text = GameManager._obj.GAME_SCORE.ToString();
        // The key is built from the wicket choice, e.g. "wickets_3"; a key never saved reads as 0.
        best_score.text = PlayerPrefs.GetInt("wickets_" + GameManager._obj.WICKETS_SELECTED).ToString();
        besttemp_score.text = "Best:";
        // GameObject.Find matches by name among active objects only.
        GameObject score1 = GameObject.Find("bestScore_1");
        score1.GetComponent<Text>().text="Best : "+ PlayerPrefs.GetInt("wickets_1").ToString();
        GameObject score3 = GameObject.Find("bestScore_3");
        score3.GetComponent<Text>().text = "Best : " + PlayerPrefs.GetInt("wickets_3").ToString();
        GameObject score5 = GameObject.Find("bestScore_5");
        score5.GetComponent<Text>().text = "Best : " + PlayerPrefs.GetInt("wickets_5").ToString();
    }

	/// <summary>
	/// starCount starts at 1 and the loop overwrites it with the highest threshold met: 60 with 3
	/// wickets meets only 30, giving 1 star; 200 with 1 wicket meets all five, giving 5. A score of
	/// 0 always gives 0. For a wicket choice other than 1, 3 or 5 the array stays all zeros, so any
	/// positive score gives 5.
	/// </summary>
	private int GetStarCount()
	{
		int score = GameManager._obj.GAME_SCORE;
		int ws = GameManager._obj.WICKETS_SELECTED;
		//star slabs for 1,3,5 wickets
		int[] starSlabs = new int[5];
		if(ws==1)
		{
			starSlabs = GameManager._obj.WICKET_STAR_1;
		}
		else if(ws==3)
		{
			starSlabs = GameManager._obj.WICKET_STAR_3;
		}
		else if(ws==5)
		{
			starSlabs = GameManager._obj.WICKET_STAR_5;
		}
		
		int starCount = 1;
		for(int i=0;i<5;i++)
		{
			if(	score>=starSlabs[i])
			{
				starCount = i+1;
			}
		}
		if(starCount>5)
		{
			starCount = 5;
		}
		if(score==0)
		{
			starCount=0;	
		}
		return starCount;
	}
}

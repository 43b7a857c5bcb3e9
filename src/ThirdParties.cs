using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene-surviving singleton: remote settings, more-games list, ads, analytics and Social.
/// </summary>
public class ThirdParties : MonoBehaviour
{
	public static ThirdParties i;

	public int isFullscreenAdActive = 1;
	public int interstitialFrequency = 4;
	public int isBannerActiveIngame = 0;
	public int isBannerActiveOutgame = 1;
	public int isRateUsActive = 1;
	public string RateUsText = string.Empty;
	public int isSaveMeOn = 1;
	public int wicketsOnSave = 1;
	public int wicket1Limit = 50;
	public int wicket3Limit = 150;
	public int wicket5Limit = 250;
	public List<string> PackageIDList = new List<string>();
	public List<MoreGamesItem> moreGamesList = new List<MoreGamesItem>();
	public int TotalNumberOfGames;
	public bool b_isInterstitialLoaded;
	public string link_remote_data;

	void Awake()
	{
		if (i)
		{
			Destroy(gameObject);
		}
		else
		{
			i = this;
			DontDestroyOnLoad(this);
			EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
		}
	}

	void Start()
	{
		if (IsInternetAvailable())
		{
			StartCoroutine(GetRemoteData());
		}
	}

	void OnAlertButtonClicked(string text)
	{
		if (text == "Quit")
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// The JSON's keys are the field names plus "moreGames"; on a request error the defaults stay.
	/// </summary>
	IEnumerator GetRemoteData()
	{
		WWW www = new WWW(link_remote_data);
		yield return www;
		if (www.error != null)
		{
			Debug.Log("Remote data error  :  " + www.error);
			yield break;
		}
		var data = SimpleJSON.JSON.Parse(www.text);
		isFullscreenAdActive = data["isFullscreenAdActive"].AsInt;
		interstitialFrequency = data["interstitialFrequency"].AsInt;
		isBannerActiveIngame = data["isBannerActiveIngame"].AsInt;
		isBannerActiveOutgame = data["isBannerActiveOutgame"].AsInt;
		isRateUsActive = data["isRateUsActive"].AsInt;
		RateUsText = data["RateUsText"].Value;
		isSaveMeOn = data["isSaveMeOn"].AsInt;
		wicketsOnSave = data["wicketsOnSave"].AsInt;
		wicket1Limit = data["wicket1Limit"].AsInt;
		wicket3Limit = data["wicket3Limit"].AsInt;
		wicket5Limit = data["wicket5Limit"].AsInt;

		var games = data["moreGames"];
		moreGamesList.Clear();
		for (int n = 0; n < games.Count; n++)
		{
			MoreGamesItem item = new MoreGamesItem();
			item.game_no = games[n]["game_no"].Value;
			item.game_name = games[n]["game_name"].Value;
			item.game_link = games[n]["game_link"].Value;
			moreGamesList.Add(item);
		}
		TotalNumberOfGames = moreGamesList.Count;
		if (MoreGamesData._obj)
		{
			MoreGamesData._obj.InitGrid();
		}
		for (int n = 0; n < games.Count; n++)
		{
			WWW img = new WWW(games[n]["image"].Value);
			yield return img;
			if (img.error == null)
			{
				moreGamesList[n].image = img.texture;
			}
		}
		if (MoreGamesData._obj)
		{
			MoreGamesData._obj.SetMoreGamesImage();
		}
	}

	public void ReportAchievements(string id, string title, int points)
	{
		Social.ReportProgress(id, 100.0, success => Debug.Log("Achievement " + title + "  :  " + success));
	}

	public void ReportScoreFunc(int score, string leaderboardID)
	{
		Social.ReportScore(score, leaderboardID, success => Debug.Log("Score " + score + "  :  " + success));
	}

	public void FlurryEvents(string text)
	{
		Analytics.LogEvent("Flurry", text);
	}

	public void GA_LogScreen(string text)
	{
		Analytics.LogEvent("GA", text);
	}

	public void RequestInterstitial()
	{
		b_isInterstitialLoaded = Advertisement.IsReady();
	}

	public void ShowInterstitial()
	{
		if (b_isInterstitialLoaded)
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = result => { b_isInterstitialLoaded = false; };
			Advertisement.Show("video", options);
		}
	}

	public void ShowBanner()
	{
		Advertisement.Banner.Show("banner");
	}

	public void HideBanner()
	{
		Advertisement.Banner.Hide();
	}

	public void ShowToastMessage(string text)
	{
		EtceteraAndroid.showToast(text, true);
	}

	public bool IsInternetAvailable()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}

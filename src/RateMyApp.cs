/*
 * Shows a rate-the-app popup by tweening its scale, deciding at start from saved preferences
 * whether it is due. It appears one second after start when it has not shown this session, more
 * than two plays have been counted, and either it has never shown or the player has not rated and
 * the saved date is before today. RemindLater moves that date to today and RateNow marks the app
 * rated.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class RateMyApp : MonoBehaviour {

	bool b_canRateShow = false;
	DateTime curDateTime;
	DateTime lastDateTime;
	public static RateMyApp Instance = null;
	public Text _messageText;

	void Start () {


		Instance = this;
		Debug.Log("*********msg******    " + ThirdParties.i.RateUsText  );
		
		// Deactivating here does not stop the rest of Start, which still runs.
		if( ThirdParties.i.isRateUsActive == 0 )
			gameObject.SetActive(false);

		if ( _messageText && ThirdParties.i.RateUsText!= string.Empty)
		{
			_messageText.text = ThirdParties.i.RateUsText;
		}

		curDateTime = System.DateTime.Now;

		string _time = PlayerPrefs.GetString("LAST_DATE");

		if ( _time == string.Empty )
		{
			_time = curDateTime.ToString();
			// On first launch the saved date is today, so the daily condition cannot pass until a
			// later day.
			PlayerPrefs.SetString ( "LAST_DATE", curDateTime.ToString() );
		}

		lastDateTime = DateTime.Parse(_time);

		Debug.Log ("lastDateTime  :  " + lastDateTime.DayOfYear);
		if ( PlayerPrefs.GetInt("RATED") == 0 )
		{
			if (lastDateTime.Date < curDateTime.Date)
			{
				b_canRateShow = true;
			}
		}
		else
		{
			b_canRateShow = false;
		}

		Debug.Log ("Rate my app  : " + ThirdParties.i.isRateUsActive);
		if ( !GameManager._obj.b_isRatePopupShown && GameManager._obj.playCount >2 )
		{
			// The counter resets whenever the popup is considered, even if it ends up not shown.
			GameManager._obj.playCount = 0;
			if ( b_canRateShow || PlayerPrefs.GetInt("RATE_SHOW") == 0 )
			{
				Invoke( "ShowRateMy",1.0f );
			}
		}
	}

	public void ShowRateMy()
	{
		PlayerPrefs.SetInt ("RATE_SHOW", 1);
		GameManager._obj.b_isRatePopupShown = true;
		transform.GetComponent<RectTransform>().DOScale(1,.5f).SetEase(Ease.OutBack);
	}

	public void RateNow()
	{

		PlayerPrefs.SetInt ("RATED", 1);
		ThirdParties.i.FlurryEvents ("Rate My App: Popup OK");
		ThirdParties.i.GA_LogScreen ("Rate My App: Popup OK");
		transform.GetComponent<RectTransform>().DOScale(0,.5f).SetEase(Ease.InBack).OnComplete(OnTweenComplete);

		string url = "market://details?id=" + GameManager.BUNDLE_ID;
		
		Application.OpenURL(url);
	}
	void OnTweenComplete()
	{
		this.gameObject.SetActive(false);
	}
	public void RemindLater()
	{
		ThirdParties.i.FlurryEvents ("Rate My App: Popup Cancel");
		ThirdParties.i.GA_LogScreen ("Rate My App: Popup Cancel");
		transform.GetComponent<RectTransform>().DOScale(0,.5f).SetEase(Ease.InBack).OnComplete(OnTweenComplete);

		PlayerPrefs.SetString ( "LAST_DATE", curDateTime.ToString() );
	}
}

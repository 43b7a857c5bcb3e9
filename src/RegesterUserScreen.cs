/*
 * Handles the player's name: it shows the name entry panel by scaling it, replaces listed rude
 * words in a submitted name, registers the name with a server and then submits saved best scores.
 * Registration stores the server's key and dId in PlayerPrefs, and score submission reads them
 * back, so scores are hashed with the server's key only once RegisterUser has succeeded. Start
 * decides from the saved registered flag and name whether to show the panel, register again or
 * just greet the player. On the intro scene it also merges an extra word list from the network
 * once per session.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class RegesterUserScreen : MonoBehaviour {

	public static RegesterUserScreen _obj;

	private string filterStr = "Reg User";

	//User name Server
	private string m_uID;
	public string m_userName;
	public string link_register_user;
	public string link_update_score;

	public GameObject EditButn, WelcomeText;

	/// <summary>
	/// BadWords[i] is replaced by addNaughtyWords[i], so the two lists are paired by index. Any
	/// edit to one list must keep the other in step. Both are static, so the server's words merged
	/// in once a session still clean names after the intro scene is loaded again.
	/// </summary>
	static List<string> BadWords = new List<string>() {  "shit" ,
		"fuck",
		"asshole",
		"bitches" ,
		"bitch" ,
		"cunt" ,
		"cock",
		"nigger",
		"bastard",
		"faggot",
		"suck",
		"dick",
		"crap",
		"blows",
		"fag",
		"ass",
		"gay",
		"chut",
		"choot",
		"lund",
		"land"

	};

	static List<string> addNaughtyWords = new List<string>() { "shoot",
		"fool",
		"animal" ,
		"dogs" ,
		"dog" ,
		"corn" ,
		"rooster",
		"newbie",
		"plaster",
		"piglet",
		"rock",
		"deck",
		"rap",
		"shows",
		"pig",
		"donkey",
		"happy",
		"bhut",
		"bhoot",
		"leaf",
		"leaf"
	};




	void Start () {
		_obj = this;
        Debug.Log("Is player registered  :  " + PlayerPrefs.GetInt("P_REGISTEREDUSER"));
        // The panel is opened when the player is unregistered or has no saved name; later branches
        // may close it again.
        if (PlayerPrefs.GetInt("P_REGISTEREDUSER") == 0 || PlayerPrefs.GetString("m_pname").Length == 0)
        {
			transform.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
		}

        if (!GameManager._obj.b_editName)
        {
            if (Application.loadedLevelName == "IntroScene")
            {
                if (!GameManager._obj.m_isBadWordsFetched && ThirdParties.i.IsInternetAvailable())
                {
                    StartCoroutine(GetBadwordsList());
                }

				if (PlayerPrefs.GetInt("P_REGISTEREDUSER") == 0)
				{
					// A saved name needs at least 3 characters to be registered without asking
					// again.
					if (PlayerPrefs.GetString("m_pname").Length > 2)
					{
						GameManager._obj.m_userName = PlayerPrefs.GetString("m_pname");
						m_RegisterGamer();
					}
					else
					{
						transform.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
					}
				}
				else
				{
					ShowUserName();
					transform.GetComponent<RectTransform>().localScale = new Vector2(0, 0);
				}
				
			}

			// Applies in every scene, so a saved but unregistered name is retried whenever this
			// screen loads and the device is online.
			if (PlayerPrefs.GetInt("P_REGISTEREDUSER") == 0 && PlayerPrefs.GetString("m_pname").Length > 2)
			{
				
				GameManager._obj.m_userName = PlayerPrefs.GetString("m_pname");
				ShowUserName();

			
				
					if (ThirdParties.i.IsInternetAvailable())
					{
						m_RegisterGamer();
					}
				

				transform.GetComponent<RectTransform>().localScale = new Vector2(0, 0);	
			}	
        }
	}


    IEnumerator GetBadwordsList()
    {
        WWW _www = new WWW("http://www.telretix.com/0mobile/badwords/bn.json" );
        yield return _www;

        if (_www.error != null)
        { 
            Debug.Log("Errror  bad words data   :  " + _www.error);
        }
        else if (_www != null)
        {
            var jsonData = SimpleJSON.JSON.Parse(_www.text);

            Debug.Log("Success  bad words data   :  " + _www.text);
            // An empty "Badwords" array leaves m_isBadWordsFetched false, so a later intro scene
            // fetches again.
            if (jsonData["Badwords"].Count > 0)
            {
                GameManager._obj.m_isBadWordsFetched = true;
                for (int i = 0; i < jsonData["Badwords"].Count; i++)
                {
                    if (BadWords.IndexOf(jsonData["Badwords"][i]) == -1)
                    {
                        BadWords.Add(jsonData["Badwords"][i]);
                    }

                    // Reads "Naughtywords" at the same index i, so that array is expected to be at
                    // least as long as "Badwords". The replacement is added only when its bad word
                    // was, even if the word is already a replacement, so the lists stay paired.
                    if (addNaughtyWords.Count < BadWords.Count)
                    {
                        addNaughtyWords.Add(jsonData["Naughtywords"][i]);
                    }
                    
                }
            }
        }
    }

	void ShowUserName()
	{

        if (Application.loadedLevelName == "IntroScene")
        {
            string tempName = ToTitleCase(PlayerPrefs.GetString("m_pname"));
            if (tempName.Length > GameManager._obj.maxNameLength)
            {

                // Example: with maxNameLength 8, "Christopher" keeps "Christop" and shows
                // "Welcome, Christop..".
                tempName = tempName.Remove(GameManager._obj.maxNameLength, (tempName.Length - GameManager._obj.maxNameLength));
                tempName += "..";
            }

            WelcomeText.GetComponent<Text>().text = "Welcome, " + tempName;
            EditButn.SetActive(true);
            WelcomeText.SetActive(true);
        }


	}

	public void HideEnterNameBg()
	{
        ButtonHandler._obj.b_isEditUserName = false;
        GameManager._obj.m_isEnterNameOn = false;
        transform.GetComponent<RectTransform>().localScale = new Vector2(0, 0);
	}



	public void EditName()
	{
        ButtonHandler._obj.b_isEditUserName = true;
		GameManager._obj.m_isEnterNameOn = true;
		transform.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
	}

	/// <summary>
	/// Capitalises every word, not just the first, so "john smith" becomes "John Smith". Words
	/// already in all capitals are left unchanged.
	/// </summary>
	string ToTitleCase(string input)
	{
		
		return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
	}

	public void ContinueGame()
	{
		EditButn.SetActive( true );
		GameManager._obj.b_editName = false;
		WelcomeText.SetActive( true );

		string tempName = GameManager._obj.m_userName;
		for( int i = 0 ; i < BadWords.Count ; i++ )
		{
			// Contains is ordinal and case-sensitive, and only the first listed word found is
			// replaced because of the break below.
			if ( tempName.Contains( BadWords[i] ) )
			{
				Debug.Log("********************************************" + tempName );
				tempName = tempName.Replace( BadWords[i], addNaughtyWords[i] );




				int spaceCount = 0;
				// Counts spaces or tabs at the start of the name, stopping at the first other
				// character; three or more turn the name into "???".
				for( int j = 0; j < tempName.Length ; j++ )
				{
					if ( tempName[j] == ' ' || tempName[j] == '\t' )
					{
						spaceCount++;
						tempName.Remove( j );

						Debug.Log("*************Spacecccc****************** :  " + spaceCount );
					}
					else
					{
						break;

					}
				}

				if ( spaceCount >= 3 )
				{
					tempName = "???";
				}

				Debug.Log("<<<<<<<----------    name string   ------->>>>>>>>>>>>>>>>>>>> :  " + tempName  );
				break;
			}
		}


		// The same leading-whitespace check runs on every name, whether or not a word was
		// replaced.
		int spaceCount2 = 0;
		for( int j = 0; j < tempName.Length ; j++ )
		{
			if ( tempName[j] == ' ' || tempName[j] == '\t' )
			{
				spaceCount2++;
				tempName.Remove( j );

				Debug.Log("*************Spacecccc****************** :  " + spaceCount2 );
			}
			else
			{
				break;

			}
		}

		if ( spaceCount2 >= 3 )
		{
			tempName = "???";
		}

		GameManager._obj.m_userName = tempName;
		m_userName = GameManager._obj.m_userName;
		transform.GetComponent<RectTransform>().localScale = new Vector2(0, 0);
		// Saved before ShowUserName, which reads the name back from PlayerPrefs.
		PlayerPrefs.SetString( "m_pname", GameManager._obj.m_userName );
		ShowUserName();
		GameManager._obj.b_editName = false;
		m_RegisterGamer();
		HideEnterNameBg();

		// This truncation uses three dots and replaces the welcome text that ShowUserName set just
		// above.
		if (tempName.Length > GameManager._obj.maxNameLength)
		{
			
			tempName = tempName.Remove( GameManager._obj.maxNameLength, (tempName.Length - GameManager._obj.maxNameLength));
			tempName += "...";
		}
		Debug.Log("===========      " + tempName);
		WelcomeText.GetComponent<Text>().text = "Welcome, " + ToTitleCase( tempName );
	}

	public void m_SubmitScore()
	{
		// The three levels are submitted as separate coroutines, so their requests can finish in
		// any order.
		StartCoroutine(SubmitScore(1));
		StartCoroutine(SubmitScore(3));
		StartCoroutine(SubmitScore(5));
	}

	string GetHashKey(float score, string key)
	{
		// The score is formatted as text and the key appended, so a best of 12 hashes "12"
		// followed by the saved key. The SHA-1 digest is returned as 40 lowercase hex characters
		// without dashes.
		string m_data = score.ToString() + key;
		Debug.Log("m_data  :  " + score);
		ASCIIEncoding encoding = new ASCIIEncoding();
		System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed();
		byte[] hashBytes = sha1.ComputeHash(encoding.GetBytes(m_data));
		string str = System.BitConverter.ToString(hashBytes).Replace("-", string.Empty).ToLowerInvariant();

		Debug.Log("str  :  " + str);
		return str;
	}

	IEnumerator SubmitScore(int level)
	{
		// A level never played reads 0 from PlayerPrefs and is still submitted.
		int m_best = PlayerPrefs.GetInt("wickets_" + level);
		string m_hash_key = GetHashKey(m_best, PlayerPrefs.GetString("m_key"));
		string m_did = PlayerPrefs.GetString("m_did");
		string m_name = PlayerPrefs.GetString("m_pname");

		string m_score = m_best.ToString();
		string m_balls = "0";
		Debug.Log("hash  :  " + m_hash_key);
		JSONObject jsonString = new JSONObject();
		jsonString.AddField("dId", m_did);
		jsonString.AddField("pName", m_name);
		jsonString.AddField("score", m_score);
		jsonString.AddField("ball", m_balls);
		jsonString.AddField("hash", m_hash_key);
		jsonString.AddField("level", level);

		Debug.Log(filterStr + "  link_update_score jsonString: " + jsonString);

		// Passing a body makes WWW send a POST; ASCII encoding turns any non-ASCII character in
		// the name into '?'.
		byte[] pData = System.Text.Encoding.ASCII.GetBytes(jsonString.ToString());

		WWW request = new WWW( link_update_score, pData);
		yield return request;

		if (request.error != null)
		{
			
			Debug.Log(filterStr + "  update_score   request error: " + request.error);
		}
		else
		{
			Debug.Log(filterStr + "******************score update success*******************" + request.text);
		}

	}

    public void m_RegisterGamer()
    {
        StartCoroutine(RegisterUser());
    }


	// User Name Server
	IEnumerator RegisterUser()
	{

		m_uID = SystemInfo.deviceUniqueIdentifier;

		JSONObject jsonString = new JSONObject();

        // An edit resets the leaderboard first and sends the dId saved by an earlier registration;
        // a new registration sends the device identifier instead.
        if (ButtonHandler._obj.b_isEditUserName)
        {
            LeaderboardData._obj.OnEditNameResetLeaderboard();
            jsonString.AddField("dId", PlayerPrefs.GetString("m_did"));
        }
        else
        {
            jsonString.AddField("uid", m_uID );
        }

		jsonString.AddField("pName", GameManager._obj.m_userName );


		

		Debug.Log(filterStr + "jsonString--------register  : " + jsonString.ToString());

		byte[] pData = System.Text.Encoding.ASCII.GetBytes(jsonString.ToString());

		WWW request = new WWW(link_register_user, pData);
		yield return request;

		if (request.error != null)
		{
			
			Debug.Log(filterStr + "-------------register error--------: " + request.error );
		}
		else
		{
			Debug.Log(filterStr + "******************registration success*******************");

			var jsonData = SimpleJSON.JSON.Parse(request.text);

			bool result = jsonData["result"].AsBool;

			// A reply without "result" true leaves the player unregistered, so Start tries again
			// on a later load.
			if (result)
			{

				PlayerPrefs.SetInt("P_REGISTEREDUSER",1);

				string m_key = jsonData["data"]["key"].Value;
				string m_did = jsonData["data"]["dId"].Value;

				PlayerPrefs.SetString("m_key", m_key);
				PlayerPrefs.SetString("m_did", m_did);

				transform.GetComponent<RectTransform>().localScale = new Vector2(0, 0);

				
					// Scores are submitted only after the key and dId are saved, since SubmitScore
					// reads both from PlayerPrefs.
					m_SubmitScore();

			}
		}
	}
	
}

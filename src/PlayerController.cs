/*
 * Runs one batting round of a cricket game. A repeating timer spawns a bowled ball. A tap compares
 * that ball's x position with bands chosen for the current ball number and picks a six, three or
 * two, or a miss. The batted ball is then launched with a physics force. Runs and wickets arrive
 * through UpdateScore, which drives the sprite scoreboard, milestone fireworks, the stored best
 * score for each wicket count and the game-over path. State is shared with the GameManager,
 * SoundManagaer and ThirdParties singletons.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so other scripts can reach the active controller only after this object
	/// has woken.
	/// </summary>
	public static PlayerController _obj;
	private Animator animator;
	public Camera _cam;
	public GameObject SaveMeScreen;
	public GameObject[] saveMeButtons;
	public Text wicket_text;

	public GameObject ScoreBoard;
	public GameObject[] ballObject_Bowl;
	private GameObject ballInstance_Bowl;
	public GameObject ballObject_Bat;
	private GameObject gameBg;
	public GameObject scoreText;
	public GameObject bestScoreText;
	public GameObject wicketsLeftText;
	public GameObject HighScore_popup;
	public GameObject pauseScreen;
	public GameObject SoundHandler;
	public GameObject RunsText;
	public GameObject tapToplay;
	public GameObject[] Fireworks;
	private GameObject fireworksContaner;
	public GameObject bheemEyes;
	public GameObject duckObject;
	public GameObject[] Audience;
	bool b_GamePause;
	bool b_ShotPlayed;
	bool b_IsGameOver = false;
	bool b_isHighScoreshowed = false;
	bool b_isPopUp = false;
	bool b_HitAnimPlayed;
	bool b_isGameStarted = false;
	public bool b_isCaught;
	/// <summary>
	/// Vertical direction of the duck's drift, either -1 or 1; Update flips it at the top and
	/// bottom bounds.
	/// </summary>
	int moveSign = -1;
	public float Ball_Pitch_Time;
	public GameObject Runs_container_new;
	/// <summary>
	/// Time.time at which the current ball was spawned by ThrowBall.
	/// </summary>
	float  Ball_Throw_Time;
	float  Ball_Hit_Time;

	public float Ball_Hit_Lower_Bound;
	public float Ball_Hit_Upper_Bound;
	/// <summary>
	/// Chosen in ThrowBall as 1 to 5 and used by SetUpperAndLowerBound to pick the hit bands for a
	/// tap.
	/// </summary>
	public int Ball_Number;
	float Ball_Distance;
	int GAME_SCORE;
	int WICKETS_FALLEN;
	Vector2 perfectHItTime;
	bool b_IsBallAppered;
	float ShotRange;
	public int SIX_COUNT;
	public int FOUR_COUNT;
	public int TOTAL_SIX_COUNT;
	public int TOTAL_FOUR_COUNT;
	/// <summary>
	/// Hit bands in world x. A ball at x falls in a band when min &lt; x &lt;= max, and
	/// SetUpperAndLowerBound makes neighbouring bands share edges.
	/// </summary>
	float Ball_minX_Six;
	float Ball_maxX_Six;
	float Ball_maxX_Three;
	float Ball_minX_Three;
	float Ball_maxX_Two;
	float Ball_minX_Two;
	/// <summary>
	/// Each holds the last score-divided-by-interval quotient seen, so its effect fires only when
	/// that quotient changes.
	/// </summary>
	int flashRange;
	int mileStoneRange;
	/// <summary>
	/// Digit characters of the score, cached by SetRunsOnScoreBoard; a place is only overwritten
	/// when the score has that many digits.
	/// </summary>
	string FirstDigit;
	string SecondDigit;
	string ThirdDigit;
	string FourthDigit;
	string FifthDigit;
	string SixthDigit;
	string LeaderBoardID;
	GameObject SixAnim;
	GameObject FourAnim;
	bool b_GameResumed = true;
	/// <summary>
	/// Wickets handed back after a finished rewarded video; set in ShowGameOver from the wicket
	/// mode.
	/// </summary>
	int wicketsOnSave = 1;
	/// <summary>
	/// Candidate upward forces for each hit type; HitBall picks one at random and always pairs it
	/// with an x force of 1000.
	/// </summary>
	int[] sixHitYForce = new int[] { 480, 520, 560, 600,640,680 };
	int[] ThreeHitYForce = new int[] { 300, 340, 380, 420,450 };
	int[] TwoHitYForce = new int[] { 0, 40, 80, 120,160,200,240,270 };
	/// <summary>
	/// Set when a tap lands inside the bands and read by HitBall; any value other than "Six" or
	/// "Three" uses the two-run forces.
	/// </summary>
	string BallHitType = string.Empty;
	/// <summary>
	/// Allows one judged tap per ball. A tap clears it, and only ThrowBall sets it again, so a
	/// missed tap gets no second try.
	/// </summary>
	bool b_CanPlayShot = true;
	/// <summary>
	/// Set by ResumeGame so the next unpaused Update skips input, which keeps the tap on the resume
	/// button from counting as a shot.
	/// </summary>
	bool b_isResumeGame;
	/// <summary>
	/// Increased each time the wickets run out; ShowGameOver offers the continue screen only while
	/// it equals 1.
	/// </summary>
	int saveMeCount = 0;



	void Awake()
	{	
		Debug.Log("**************     ipad      ********************   " + AspectRatio.GetAspectRatio (Screen.width, Screen.height));
		if (_cam) {
			// On a 4:3 screen the orthographic size is set to 6 before SCREEN_SIZE is read, so the
			// stored size matches the wider view.
			if (AspectRatio.GetAspectRatio (Screen.width, Screen.height) == new Vector2 (4f, 3f)) {
				_cam.orthographicSize = 6f;
			}

			// World position of the top-right screen corner, used below to put the run containers
			// at the right edge.
			GameManager._obj.SCREEN_SIZE = _cam.ScreenToWorldPoint (new Vector2 (Screen.width, Screen.height));

		}
		SoundManagaer._obj.PlayInGameBGSound ();
		Resources.UnloadUnusedAssets ();
		GameManager._obj.BALLS_FACED = 0;
		GameManager._obj.gamePlayCount++;
		GameManager._obj.b_isGamePaused = false;
		SixAnim = GameObject.Find ("SIX_TXT");
		FourAnim = GameObject.Find ("FOUR_TXT");
		if (SixAnim) {
			SixAnim.SetActive (false);
		}
		if (FourAnim) {
			FourAnim.SetActive (false);
		}


		fireworksContaner = GameObject.Find ("FireworksPosition");
		// Keeps the container's x but fixes its y at 3, where ShowFireWorks spawns every firework.
		fireworksContaner.transform.position = new Vector3 (fireworksContaner.transform.position.x, 3f, 0);

		tapToplay.GetComponent<TweenY> ().PlayForward ();

		_obj = this;
		// A banner flag of 0 hides the banner during play; any other value shows it.
		if (ThirdParties.i.isBannerActiveIngame == 0) {
			ThirdParties.i.HideBanner ();
		} else {
			ThirdParties.i.ShowBanner ();
		}
		SoundManagaer._obj.soundHandler = SoundHandler;
		SoundManagaer._obj.toggleSoundButton ();

		// Keeps the screen from dimming during play and lets the frame rate go up to 300.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 300;


		GameObject Runs_container = GameObject.Find ("Runs_container");

		Runs_container.transform.position = new Vector3 (GameManager._obj.SCREEN_SIZE.x, 0, 0);
		Runs_container_new.transform.position = new Vector3 (GameManager._obj.SCREEN_SIZE.x, 0, 0);

	}

	// Use this for initialization
	void Start () {

		GameManager._obj.playCount++;

		if (ThirdParties.i.interstitialFrequency == 1) {
			ThirdParties.i.RequestInterstitial ();
		}
		ThirdParties.i.FlurryEvents ("Play Clicked");
		ThirdParties.i.GA_LogScreen ("Play Clicked");

		// Wicket modes 1, 3 and 5 each pick a leaderboard key and a score limit; any other value
		// leaves both unset here.
		if (GameManager._obj.WICKETS_SELECTED == 1) {
			LeaderBoardID = "LEADERBOARD_ID_1_WICKET";
			GameManager._obj.SCORE_LIMIT = ThirdParties.i.wicket1Limit;
		} else if (GameManager._obj.WICKETS_SELECTED == 3) {
			LeaderBoardID = "LEADERBOARD_ID_3_WICKETS";
			GameManager._obj.SCORE_LIMIT = ThirdParties.i.wicket3Limit;
		} else if (GameManager._obj.WICKETS_SELECTED == 5) {
			LeaderBoardID = "LEADERBOARD_ID_5_WICKETS";
			GameManager._obj.SCORE_LIMIT = ThirdParties.i.wicket5Limit;
		}

		animator = transform.GetComponent <Animator> ();
		// Holds the batsman animator in playback mode until the first tap calls StopPlayback.
		animator.StartPlayback ();
		// Adding zero runs and zero wickets fills the score, best score, wickets-left labels and
		// the digit board without changing any count.
		UpdateScore (0, 0);
		for (int i = 0; i < Audience.Length; i++) {
			Audience [i].GetComponent<Animator> ().enabled = false;
		}
	}


	void Update () {
		// While paused, at game over or while the high-score pop-up shows, no input is read and no
		// ball is tracked.
		if (GameManager._obj.b_isGamePaused) {
			return;
		}
		if (b_IsGameOver || b_isPopUp) {
			return;
		}
		// The duck moves 0.025 units each frame and reverses once it goes above y 3.5 or below -3;
		// it stops once b_isCaught is set.
		if (duckObject && b_isGameStarted && !b_isCaught) {
			duckObject.transform.position = new Vector2 (duckObject.transform.position.x, duckObject.transform.position.y + (0.025f * moveSign));
			if (duckObject.transform.position.y > 3.5f || duckObject.transform.position.y < -3f) {
				moveSign *= -1;
			}
		}
		if (b_isResumeGame) {
			b_isResumeGame = false;
		}
	else	if (Input.GetKeyDown (KeyCode.Mouse0) && b_CanPlayShot) {
			float MousePosY = Input.mousePosition.y;
			// Taps in the top 15% of the screen are ignored.
			if (MousePosY > Screen.height * 0.85f) {
				return;
			}


			// The first tap starts play: it releases the animator, hides the prompt, throws the
			// first ball after 2 s and then one every 3.5 s.
			if (!b_isGameStarted) {
				animator.StopPlayback ();
				b_isGameStarted = true;
				tapToplay.GetComponent<TweenY> ().ReverseTweenY ();
				InvokeRepeating ("ThrowBall", 2f, 3.5f);
				SoundManagaer._obj.PlayCrowdSound ();
				SoundManagaer._obj.PlayModiStartSound ();

			} else {
				if (!b_ShotPlayed && ballInstance_Bowl) {
					b_HitAnimPlayed = false;
					SetUpperAndLowerBound (Ball_Number);
					b_CanPlayShot = false;

					Ball_Hit_Time = Time.time - Ball_Throw_Time;
					StopAllAnimations ();
					ShotRange = -0.520f;	//ball at this position bat generally hits the ball
					b_ShotPlayed = true;

					// The outer test spans (Ball_minX_Two, Ball_maxX_Six]. For ball 1 a ball at x
					// 0.5 gives Six, at 0 gives Three, at -0.5 gives Two, and at 1.2 or -1.2 is a
					// miss.
					if ((ballInstance_Bowl.transform.position.x <= Ball_maxX_Six) &&
						(ballInstance_Bowl.transform.position.x > Ball_minX_Two)) {
						if ((ballInstance_Bowl.transform.position.x <= Ball_maxX_Six) && (ballInstance_Bowl.transform.position.x > Ball_minX_Six)) {
							BallHitType = "Six";
						} else if ((ballInstance_Bowl.transform.position.x <= Ball_maxX_Three) && (ballInstance_Bowl.transform.position.x > Ball_minX_Three)) {
							BallHitType = "Three";
						} else if ((ballInstance_Bowl.transform.position.x <= Ball_maxX_Two) && (ballInstance_Bowl.transform.position.x > Ball_minX_Two)) {
							BallHitType = "Two";
						}
					} else {
						// On a miss the shot flag is cleared so the ball is no longer tracked for
						// a hit, while b_CanPlayShot stays false for the rest of this ball.
						b_ShotPlayed = false;
						Invoke ("BallMissed", 0.05f);
					}
				}
			}

		}

		// After a judged tap the swing starts once the ball passes x -0.52. The batted ball is
		// spawned when the ball reaches x -4.5015.
		if (b_ShotPlayed && ballInstance_Bowl) {
			if (ballInstance_Bowl.transform.position.x <= ShotRange && !b_HitAnimPlayed) {
				b_HitAnimPlayed = true;
				StopAllAnimations ();
				animator.SetBool ("hitBall", true);
			}
			if (ballInstance_Bowl) {
				if (ballInstance_Bowl.transform.position.x <= -4.5015f && b_ShotPlayed) {
					SoundManagaer._obj.PlayBallHitSound ();
					b_ShotPlayed = false;
					HitBall ();
				}
			}
		}
	}


	void DisableScoreBoard()
	{
		RunsText.SetActive (false);
		ScoreBoard.SetActive (false);

	}
	void FlashScore(int intervalValue)
	{
		// These checks use integer division, so they trigger each time the score crosses a
		// multiple of intervalValue. With 50, going from 48 to 54 moves mileStoneRange from 0 to 1 and
		// fires once. A single jump from 98 to 104 also fires only once.
		if (flashRange != GAME_SCORE / intervalValue) {
			ScoreBoard.SetActive (true);
			RunsText.SetActive (true);
			SetRunsOnScoreBoard ();
		}

		// Stored after the check, so the next call compares against this score's band.
		flashRange = GAME_SCORE / intervalValue;
	}
	/// <summary>
	/// Called with 50 from UpdateScore. Going from 48 to 52 changes the quotient from 0 to 1, which
	/// plays the sound and fireworks once. The first call, with score 0, leaves it at 0 and fires
	/// nothing.
	/// </summary>
	void CheckMileStones(int intervalValue)
	{
		if (mileStoneRange != GAME_SCORE / intervalValue) {
			SoundManagaer._obj.PlayMileStoneSound ();
		    ShowFireWorks(); 
		}
		mileStoneRange = GAME_SCORE / intervalValue;
	}

	/// <summary>
	/// Adds runs and wickets, then refreshes every label, and stores the running total of all games
	/// in PlayerPrefs. Wickets reaching the selected count end the game: throwing stops and
	/// ShowGameOver runs 2 s later.
	/// </summary>
	public void UpdateScore(int score, int wickets)
	{
		GAME_SCORE += score;
		WICKETS_FALLEN += wickets;
		GameManager._obj.TOTAL_GAME_SCORE += score;

		PlayerPrefs.SetInt ("TOTAL_GAME_SCORE", GameManager._obj.TOTAL_GAME_SCORE);

		if (GameManager._obj.TOTAL_GAME_SCORE >= 10000) {
			GameManager._obj.ACH_TotalScore ();
		}

		GameManager._obj.ACH_GameScore ();

		// A four or six starts the audience animators and shows the matching banner;
		// DisableSixFour stops both 2 s later.
		if (score == 4 || score == 6) {
			SoundManagaer._obj.PlayModiSound ();
			for (int i = 0; i < Audience.Length; i++) {
				Audience [i].GetComponent<Animator> ().enabled = true;
			}
			if (score == 4) {
				ShowFourAnim ();
			} else if (score == 6) {
				ShowSixAnim ();
			}
		}

		SetRunsOnScoreBoard ();
		CheckMileStones (50);

		GameManager._obj.GAME_SCORE = GAME_SCORE;
		// Clamped at 0 so the label never shows a negative count.
		int wickets_left = (GameManager._obj.WICKETS_SELECTED - WICKETS_FALLEN);

		if (wickets_left <= 0) {
			wickets_left = 0;
		}
		wicketsLeftText.GetComponent<Text> ().text = "wickets left : " + wickets_left;
		if (WICKETS_FALLEN >= GameManager._obj.WICKETS_SELECTED) {
			
			saveMeCount++;
			b_IsGameOver = true;
			CancelInvoke ("ThrowBall");
			Invoke ("ShowGameOver", 2f);

		}
		scoreText.GetComponent<Text> ().text = "Score : " + GAME_SCORE;
		// Each wicket mode keeps its own best under a key such as "wickets_3". The pop-up shows
		// the first time in a game the score passes it, while the leaderboard report and save
		// happen on every call above it.
		if (GAME_SCORE > PlayerPrefs.GetInt ("wickets_"+GameManager._obj.WICKETS_SELECTED)) {
			if (!b_isHighScoreshowed) {
				SoundManagaer._obj.PlayMileStoneSound ();
				ShowFireWorks ();
				b_isPopUp = true;
				b_isHighScoreshowed = true;
				HighScore_popup.GetComponent<Animator> ().SetBool ("normal", false);
				HighScore_popup.GetComponent<Animator> ().SetBool ("high", true);
				CancelInvoke ("ThrowBall");
				// Throwing is cancelled while the pop-up shows, and HS_PopupNormal restarts it.
				Invoke ("HS_PopupNormal", 2f);
			}

			ThirdParties.i.ReportScoreFunc (GAME_SCORE, LeaderBoardID);
			PlayerPrefs.SetInt ("wickets_" + GameManager._obj.WICKETS_SELECTED, GAME_SCORE);


		}
		bestScoreText.GetComponent<Text> ().text ="Best : "+  PlayerPrefs.GetInt ("wickets_" + GameManager._obj.WICKETS_SELECTED);

	}

	/// <summary>
	/// Closes the high-score pop-up and restarts throwing 1 s later on the usual 3.5 s cycle.
	/// </summary>
	void HS_PopupNormal()
	{
		b_isPopUp = false;

		InvokeRepeating ("ThrowBall", 1f, 3.5f);
		HighScore_popup.GetComponent<Animator> ().SetBool ("high", false);
		HighScore_popup.GetComponent<Animator> ().SetBool ("normal", true);
	}

	void ShowGameOver()
	{
		Debug.Log ("ThirdParties.i.isSaveMeOn" + ThirdParties.i.isSaveMeOn);
		// The continue screen needs the remote flag to be on, this to be the first game over, and
		// a network connection; otherwise the best score is reported and the game-over scene
		// loads.
		if (ThirdParties.i.isSaveMeOn == 1 && saveMeCount == 1 && ThirdParties.i.IsInternetAvailable ()) {
			if (SaveMeScreen) {

				animator.enabled = false;
				GameManager._obj.b_isSaveMeScreen = true;
				SaveMeScreen.SetActive (true);
				Debug.Log ("Score Limit  : " + GameManager._obj.SCORE_LIMIT + "  ad available  :  " + Advertisement.IsReady ());

				// Button 0 is shown when the score has reached SCORE_LIMIT and the package list is
				// not empty. Otherwise button 1 (video) is shown if an ad is ready, then button 0
				// if packages exist. With neither, play ends.
				if (GameManager._obj.GAME_SCORE >= GameManager._obj.SCORE_LIMIT && ThirdParties.i.PackageIDList.Count > 0) {
					saveMeButtons [0].SetActive (true);
					saveMeButtons [1].SetActive (false);
				} else if (Advertisement.IsReady ()) {
					saveMeButtons [1].SetActive (true);
					saveMeButtons [0].SetActive (false);
					// A ThirdParties value of 0 gives back 1 wicket. Otherwise modes 1, 3 and 5
					// give back 1, 2 and 3.
					if (ThirdParties.i.wicketsOnSave == 0) {
						wicketsOnSave = 1;
					} else if (GameManager._obj.WICKETS_SELECTED == 1) {
						wicketsOnSave = 1;
					} else if (GameManager._obj.WICKETS_SELECTED == 3) {
						wicketsOnSave = 2;
					} else if (GameManager._obj.WICKETS_SELECTED == 5) {
						wicketsOnSave = 3;
					}
					if (wicketsOnSave == 1) {
						wicket_text.text = "Get 1 more wicket";
					} else {
						wicket_text.text = "Get " + wicketsOnSave + " more wickets";
					}
				} else if (ThirdParties.i.PackageIDList.Count > 0) {
					saveMeButtons [0].SetActive (true);
					saveMeButtons [1].SetActive (false);
				} else {
					ThirdParties.i.ReportScoreFunc (PlayerPrefs.GetInt ("wickets_" + GameManager._obj.WICKETS_SELECTED), LeaderBoardID);
					SoundManagaer._obj.StopAllSounds ();
					Application.LoadLevel ("GameOverScene");
				}
			}
		} else {
			ThirdParties.i.ReportScoreFunc (PlayerPrefs.GetInt ("wickets_" + GameManager._obj.WICKETS_SELECTED), LeaderBoardID);
			SoundManagaer._obj.StopAllSounds ();
			Application.LoadLevel ("GameOverScene");
		}


	}

	/// <summary>
	/// Only a result whose text is "Finished" restores wickets; any other result leaves the
	/// continue screen as it is.
	/// </summary>
	public void ShowVideoAds()
	{
		if (Advertisement.IsReady ()) {
			ShowOptions options = new ShowOptions ();
			options.resultCallback = result => {

				if (result.ToString () == "Finished") {
					ThirdParties.i.FlurryEvents("Video Watched");
					ThirdParties.i.GA_LogScreen("Video Watched");
					OnSaveMe (wicketsOnSave);
				}
			};
			Advertisement.Show (null, options);
		} else {
			ThirdParties.i.ShowToastMessage("Video ad is not available!");
		}
	}

	/// <summary>
	/// Undoes game over by taking Wickets off the fallen count. In 3-wicket mode with 3 fallen and
	/// 2 restored, this leaves 1 fallen and shows "wickets left : 2". saveMeCount is not reset, so
	/// the next game over goes straight to the scene.
	/// </summary>
	public void OnSaveMe(int Wickets)
	{
		animator.enabled = true;
		GameManager._obj.b_isSaveMeScreen = false;
		SaveMeScreen.SetActive (false);
		b_IsGameOver = false;
		WICKETS_FALLEN -= Wickets;
		wicketsLeftText.GetComponent<Text> ().text = "wickets left : " + (GameManager._obj.WICKETS_SELECTED - (WICKETS_FALLEN));
		Debug.Log ("****************WICKETS_FALLEN *************" + WICKETS_FALLEN);
		// Throwing restarts 2 s later on the same 3.5 s cycle used at game start.
		InvokeRepeating ("ThrowBall", 2f, 3.5f);
	}
	/// <summary>
	/// Sets the six, three and two bands for each ball number 1 to 5. Any other number keeps the
	/// previous bounds.
	/// </summary>
	void SetUpperAndLowerBound(int ballNumber)
	{
		switch (ballNumber) {

		case 1:
			{
				Ball_maxX_Six = 1f;
				Ball_minX_Six = 0.2f;
				Ball_maxX_Three = 0.2f;
				Ball_minX_Three = -0.2f;
				Ball_maxX_Two = -0.2f;
				Ball_minX_Two = -1.1f;
				break;
			}

		case 2:
			{
				Ball_maxX_Six = 1.3f;
				Ball_minX_Six = 0.5f;
				Ball_maxX_Three = 0.5f;
				Ball_minX_Three = 0.1f;
				Ball_maxX_Two = 0.1f;
				Ball_minX_Two = -0.4f;


				break;
			}

		case 3:
			{
				Ball_maxX_Six = 1.25f;
				Ball_minX_Six = 0.45f;
				Ball_maxX_Three = 0.45f;
				Ball_minX_Three = 0.05f;
				Ball_maxX_Two = 0.05f;
				Ball_minX_Two = -1.15f;
				break;
			}

		case 4:
			{
				Ball_maxX_Six = 1f;
				Ball_minX_Six = 0.2f;
				Ball_maxX_Three = 0.2f;
				Ball_minX_Three = -0.2f;
				Ball_maxX_Two = -0.2f;
				Ball_minX_Two = -1.6f;
				break;
			}

		case 5:	
			{
				Ball_maxX_Six = 1.2f;
				Ball_minX_Six = 0.4f;
				Ball_maxX_Three = 0.4f;
				Ball_minX_Three = 0f;
				Ball_maxX_Two = 0f;
				Ball_minX_Two = -1.2f;
				break;
			}


		}

	}

	void ThrowBall()
	{
		// The timer keeps running during the pop-up, but no ball is thrown while it shows.
		if (b_isPopUp) {
			return;
		}
		SoundManagaer._obj.StopModiSound ();
		b_IsBallAppered = false;
		b_CanPlayShot = true;
		ResetPlayer ();
		b_isCaught = false;
		Ball_Throw_Time = Time.time;
		// The integer overload excludes the upper bound, so this gives 1 to 5.
		Ball_Number = UnityEngine.Random.Range (1, 6);
		GameManager._obj.BALL_NUMBER = Ball_Number;
		GameManager._obj.BALLS_FACED += 1;
		Debug.Log ("Ball_Number  :  " + Ball_Number);
		// Always spawns the first prefab at (9.5, -3); the ball number only changes the hit bands.
		ballInstance_Bowl = (GameObject)Instantiate (ballObject_Bowl [0], new Vector3 (9.5f, -3f, 0), Quaternion.identity);
	}

	/// <summary>
	/// Clears both streak counters, plays the swing and returns the batsman to idle after 1 s.
	/// </summary>
	void BallMissed()
	{
		SIX_COUNT = 0;
		FOUR_COUNT = 0;
		StopAllAnimations ();
		animator.SetBool ("hitBall", true);
		Invoke ("ResetPlayer", 1f);
	}

	/// <summary>
	/// ScoreBoard children 0 to 5 are digit places, each holding sprites 0 to 9. For 157, places 0,
	/// 1 and 2 show 1, 5 and 7, and the board moves to x -0.927; longer scores move further left.
	/// </summary>
	void SetRunsOnScoreBoard ()
	{
		string ScoreStr = GAME_SCORE.ToString ();
		FirstDigit = ScoreStr.Substring (0, 1);
		if (ScoreStr.Length > 1) {
			SecondDigit = ScoreStr.Substring (1, 1);
		}
		if (ScoreStr.Length > 2) {
			ThirdDigit = ScoreStr.Substring (2, 1);
		}
		if (ScoreStr.Length > 3) {
			FourthDigit = ScoreStr.Substring (3, 1);
		}
		if (ScoreStr.Length > 4) {
			FifthDigit = ScoreStr.Substring (4, 1);
		}
		if (ScoreStr.Length > 5) {
			SixthDigit = ScoreStr.Substring (5, 1);

		}
		DisableAllDigits ();
		// Below 10 the score itself is the sprite index in place 0.
		if (GAME_SCORE < 10) {
			ScoreBoard.transform.GetChild (0).transform.GetChild (GAME_SCORE).gameObject.SetActive (true);
		}
		if (GAME_SCORE >= 10 && GAME_SCORE < 100) {
			ScoreBoard.transform.GetChild (1).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (0).transform.GetChild (int.Parse (FirstDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (1).transform.GetChild (int.Parse (SecondDigit)).gameObject.SetActive (true);

			ScoreBoard.transform.localPosition = new Vector3 (-0.658f, ScoreBoard.transform.localPosition.y, ScoreBoard.transform.position.z);
		}
		if (GAME_SCORE >= 100 && GAME_SCORE < 1000) {
			ScoreBoard.transform.GetChild (2).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (0).transform.GetChild (int.Parse (FirstDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (1).transform.GetChild (int.Parse (SecondDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (2).transform.GetChild (int.Parse (ThirdDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.localPosition = new Vector3 (-0.927f, ScoreBoard.transform.localPosition.y, ScoreBoard.transform.position.z);
		}
		if (GAME_SCORE >= 1000 && GAME_SCORE < 10000) {
			ScoreBoard.transform.GetChild (3).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (0).transform.GetChild (int.Parse (FirstDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (1).transform.GetChild (int.Parse (SecondDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (2).transform.GetChild (int.Parse (ThirdDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (3).transform.GetChild (int.Parse (FourthDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.localPosition = new Vector3 (-1.113f, ScoreBoard.transform.localPosition.y, ScoreBoard.transform.position.z);
		}
		if (GAME_SCORE >= 10000 && GAME_SCORE < 100000) {
			ScoreBoard.transform.GetChild (4).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (0).transform.GetChild (int.Parse (FirstDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (1).transform.GetChild (int.Parse (SecondDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (2).transform.GetChild (int.Parse (ThirdDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (3).transform.GetChild (int.Parse (FourthDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (4).transform.GetChild (int.Parse (FifthDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.localPosition = new Vector3 (-1.331f, ScoreBoard.transform.localPosition.y, ScoreBoard.transform.position.z);
		}
		if (GAME_SCORE >= 100000 && GAME_SCORE < 1000000) {
			ScoreBoard.transform.GetChild (5).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (0).transform.GetChild (int.Parse (FirstDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (1).transform.GetChild (int.Parse (SecondDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (2).transform.GetChild (int.Parse (ThirdDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (3).transform.GetChild (int.Parse (FourthDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (4).transform.GetChild (int.Parse (FifthDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (5).transform.GetChild (int.Parse (SixthDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.localPosition = new Vector3 (-1.529f, ScoreBoard.transform.localPosition.y, ScoreBoard.transform.position.z);
		}

	}

	/// <summary>
	/// Hides all sixty digit sprites before SetRunsOnScoreBoard turns on the ones it needs.
	/// </summary>
	void DisableAllDigits()
	{
		for (int child = 0; child < 10; child++) {
			ScoreBoard.transform.GetChild (0).transform.GetChild (child).gameObject.SetActive (false);
			ScoreBoard.transform.GetChild (1).transform.GetChild (child).gameObject.SetActive (false);
			ScoreBoard.transform.GetChild (2).transform.GetChild (child).gameObject.SetActive (false);
			ScoreBoard.transform.GetChild (3).transform.GetChild (child).gameObject.SetActive (false);
			ScoreBoard.transform.GetChild (4).transform.GetChild (child).gameObject.SetActive (false);
			ScoreBoard.transform.GetChild (5).transform.GetChild (child).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Spawns the batted ball where the bowled ball is, applies the force for BallHitType and
	/// enables the first child for a six. It then destroys the bowled ball, and the null reference
	/// stops Update from tracking it.
	/// </summary>
	void HitBall()
	{
		if (ballInstance_Bowl) {
			GameObject ballInstance_Bat = (GameObject)Instantiate (ballObject_Bat, ballInstance_Bowl.transform.position, Quaternion.identity);
			if (BallHitType == "Six") {
				ballInstance_Bat.transform.GetChild (0).gameObject.SetActive (true);
				int randomIndex = UnityEngine.Random.Range (0, sixHitYForce.Length);
				ballInstance_Bat.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (1000f, sixHitYForce [randomIndex]));
			} else if (BallHitType == "Three") {
				int randomIndex = UnityEngine.Random.Range (0, ThreeHitYForce.Length);
				ballInstance_Bat.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (1000f, ThreeHitYForce [randomIndex]));
			} else {
				int randomIndex = UnityEngine.Random.Range (0, TwoHitYForce.Length);
				ballInstance_Bat.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (1000f, TwoHitYForce [randomIndex]));
			}
			Destroy (ballInstance_Bowl.gameObject);
			ballInstance_Bowl = null;

			// Returns the batsman to idle 0.7 s after the hit.
			Invoke ("ResetPlayer", 0.7f);
		}
	}

	/// <summary>
	/// Clears all three animator flags before setting "normal", so only one of them is true at a
	/// time.
	/// </summary>
	void ResetPlayer()
	{
		StopAllAnimations ();
		animator.SetBool ("normal", true);
	}

	public void StopAllAnimations ()
	{
		animator.SetBool ("startHit", false);
		animator.SetBool ("hitBall", false);
		animator.SetBool ("normal", false);
	}

	public void PauseAnimator()
	{
		if (b_GamePause) {
			animator.StopPlayback ();
		}
	}

	/// <summary>
	/// Hides the scoreboard and sets "show" false then true on the banner's animator;
	/// DisableSixFour restores the board after 2 s.
	/// </summary>
	public void ShowSixAnim()
	{
		ScoreBoard.SetActive (false);
		RunsText.SetActive (false);
		SixAnim.SetActive (true);
		SixAnim.GetComponent<Animator> ().SetBool ("normal", false);
		SixAnim.GetComponent<Animator> ().SetBool ("show", false);
		SixAnim.GetComponent<Animator> ().SetBool ("show", true);
		Invoke ("DisableSixFour", 2f);
	}
	public void ShowFourAnim()
	{
		ScoreBoard.SetActive (false);
		RunsText.SetActive (false);
		FourAnim.SetActive (true);
		FourAnim.GetComponent<Animator> ().SetBool ("normal", false);
		FourAnim.GetComponent<Animator> ().SetBool ("show", false);
		FourAnim.GetComponent<Animator> ().SetBool ("show", true);
		Invoke ("DisableSixFour", 2f);
	}
	/// <summary>
	/// Ends a four or six celebration: stops the audience, brings back the scoreboard and hides
	/// both banners.
	/// </summary>
	void DisableSixFour()
	{
		for (int i = 0; i < Audience.Length; i++) {
			Audience [i].GetComponent<Animator> ().enabled = false;
		}
		ScoreBoard.SetActive (true);
		RunsText.SetActive (true);
		SixAnim.SetActive (false);
		FourAnim.SetActive (false);
	}

	public void ResumeAnimator()
	{
		if (b_GameResumed) {
			animator.StartPlayback ();
		}
	}

	/// <summary>
	/// When the app goes to the background the game pauses, unless the continue screen is showing.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if (pause) {
			if (!GameManager._obj.b_isSaveMeScreen) {
				PauseGame ();
			}
		}
	}

	/// <summary>
	/// Restores time and audio, hides the pause screen, and sets b_isResumeGame so the releasing
	/// tap is not read as a shot.
	/// </summary>
	public void ResumeGame()
	{
		b_isResumeGame = true;
		GameManager._obj.b_isGamePaused = false;
		Time.timeScale = 1.0f;
		pauseScreen.SetActive (false);
		SoundHandler.SetActive (false);
		AudioListener.pause = false;
	}
	/// <summary>
	/// A time scale of 0 freezes physics and the Invoke timers, including the throw cycle, while
	/// the flag makes Update return early.
	/// </summary>
	public void PauseGame()
	{
		GameManager._obj.b_isGamePaused = true;
		Time.timeScale = 0f;
		SoundManagaer._obj.soundHandler = SoundHandler;
		SoundManagaer._obj.toggleSoundButton ();
		AudioListener.pause = true;
		pauseScreen.SetActive (true);
		SoundHandler.SetActive (true);
	}

	/// <summary>
	/// Spawns one instance of each firework prefab at the container, whose y was fixed at 3 in
	/// Awake.
	/// </summary>
	public void ShowFireWorks()
	{
		for (int i = 0; i < Fireworks.Length; i++) { Instantiate (Fireworks [i], fireworksContaner.transform.position, Quaternion.identity); }
	}
}

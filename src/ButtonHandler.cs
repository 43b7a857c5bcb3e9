using UnityEngine;

/// <summary>
/// Handlers for the scene's buttons and the flags of its open overlays; one per scene.
/// </summary>
public class ButtonHandler : MonoBehaviour
{
	public static ButtonHandler _obj;
	public bool b_isMoreGamesOn, b_isLeaderboardOpen, b_isEditUserName;

	void Awake()
	{
		_obj = this;
	}

	public void ShowScrollView()
	{
		b_isMoreGamesOn = true;
		GameObject.Find("MoreGames").GetComponent<TweenY>().PlayForward();
	}

	public void HideScrollView()
	{
		b_isMoreGamesOn = false;
		GameObject.Find("MoreGames").GetComponent<TweenY>().ReverseTweenY();
	}

	public void ShowGlobalLeaderboard()
	{
		b_isLeaderboardOpen = true;
		LeaderboardData._obj.ShowLeaderboard();
	}

	public void HideGlobalLeaderboard()
	{
		LeaderboardData._obj.HideLeaderboard();
	}

	public void SelectTeam(string team)
	{
		GameManager._obj.SELECTED_TEAM = team;
	}

	public void SelectWickets(int wickets)
	{
		GameManager._obj.WICKETS_SELECTED = wickets;
		Application.LoadLevel(GameManager._obj.SELECTED_TEAM);
	}

	public void LoadScene(string button)
	{
		switch (button)
		{
			case "Play":
				Application.LoadLevel("MatchSelection");
				break;
			case "Help":
				Application.LoadLevel("HelpScene");
				break;
			case "Home":
				Application.LoadLevel("IntroScene");
				break;
			case "Replay":
				GameManager._obj.ResetOnReplay();
				Application.LoadLevel(GameManager._obj.SELECTED_TEAM);
				break;
		}
	}
}

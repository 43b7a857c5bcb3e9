using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Leaderboard panel, shown by scaling to 1 and hidden by scaling to 0. Rows are fetched on the
/// first show and kept until the name is edited.
/// </summary>
public class LeaderboardData : MonoBehaviour
{
	public static LeaderboardData _obj;
	public string link_leaderboard;
	public Text leaderboardText;
	List<string> rows = new List<string>();

	void Awake()
	{
		_obj = this;
	}

	public void ShowLeaderboard()
	{
		transform.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
		if (rows.Count == 0)
		{
			StartCoroutine(GetLeaderboard());
		}
		else
		{
			leaderboardText.text = string.Join("\n", rows.ToArray());
		}
	}

	IEnumerator GetLeaderboard()
	{
		int level = GameManager._obj.WICKETS_SELECTED;
		if (level == 0)
		{
			level = 1;
		}
		JSONObject json = new JSONObject();
		json.AddField("dId", PlayerPrefs.GetString("m_did"));
		json.AddField("level", level);
		WWW request = new WWW(link_leaderboard, System.Text.Encoding.ASCII.GetBytes(json.ToString()));
		yield return request;
		if (request.error != null)
		{
			Debug.Log("Leaderboard error  :  " + request.error);
			yield break;
		}
		var data = SimpleJSON.JSON.Parse(request.text);
		if (data["result"].AsBool)
		{
			rows.Clear();
			for (int i = 0; i < data["data"].Count; i++)
			{
				rows.Add((i + 1).ToString() + ". " + data["data"][i]["name"].Value + " " + data["data"][i]["score"].Value);
			}
			leaderboardText.text = string.Join("\n", rows.ToArray());
			Debug.Log("Leaderboard level " + level + " :\n" + leaderboardText.text);
		}
	}

	public void HideLeaderboard()
	{
		ButtonHandler._obj.b_isLeaderboardOpen = false;
		transform.GetComponent<RectTransform>().localScale = new Vector2(0, 0);
	}

	public void OnEditNameResetLeaderboard()
	{
		rows.Clear();
		leaderboardText.text = string.Empty;
	}
}

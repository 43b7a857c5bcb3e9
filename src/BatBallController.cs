using UnityEngine;

/// <summary>
/// On the batted ball: a run zone scores its name as runs, the duck catches; once per ball.
/// </summary>
public class BatBallController : MonoBehaviour
{
	bool b_isScored;

	void OnTriggerEnter2D(Collider2D _col)
	{
		if (b_isScored)
		{
			return;
		}
		PlayerController p = PlayerController._obj;
		if (_col.transform.parent && _col.transform.parent.name == "Runs_container")
		{
			int runs = int.Parse(_col.name);
			b_isScored = true;
			if (runs == 6)
			{
				p.SIX_COUNT++;
				p.TOTAL_SIX_COUNT++;
				p.FOUR_COUNT = 0;
				GameManager._obj.ACH_HattrickSix(p.SIX_COUNT);
				if (p.TOTAL_SIX_COUNT == 25)
				{
					GameManager._obj.ACH_25Sixes();
				}
			}
			else if (runs == 4)
			{
				p.FOUR_COUNT++;
				p.TOTAL_FOUR_COUNT++;
				p.SIX_COUNT = 0;
				GameManager._obj.ACH_HattrickFour(p.FOUR_COUNT);
				if (p.TOTAL_FOUR_COUNT == 25)
				{
					GameManager._obj.ACH_25Fours();
				}
			}
			else
			{
				p.SIX_COUNT = 0;
				p.FOUR_COUNT = 0;
			}
			Debug.Log("Runs : " + runs + "  six streak : " + p.SIX_COUNT + "  four streak : " + p.FOUR_COUNT);
			p.UpdateScore(runs, 0);
		}
		else if (_col.gameObject == p.duckObject)
		{
			b_isScored = true;
			p.b_isCaught = true;
			p.SIX_COUNT = 0;
			p.FOUR_COUNT = 0;
			Debug.Log("Caught!");
			p.UpdateScore(0, 1);
		}
	}
}

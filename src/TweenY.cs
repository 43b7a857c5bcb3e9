/*
 * Slides its object vertically with LeanTween to a height that is a fraction of the screen height,
 * playing automatically in two scenes.
 */
using UnityEngine;

public class TweenY : MonoBehaviour {

	public float delay;
	public float time;
	public float multiplier;

	float moveToY;


	// Use this for initialization
	void Start () {
		moveToY = Screen.height * multiplier;
		if( Application.loadedLevelName == "GameOverScene" || Application.loadedLevelName == "MatchSelection")
		{
			if( transform.name != "MoreGames")
				PlayForward();
		}
	}

	public void PlayForward()
	{
		LeanTween.moveY(gameObject, moveToY, time).setEase(LeanTweenType.easeInOutExpo).setDelay(delay);
	}

	public void ReverseTweenY()
	{
		// Moves to the opposite side: with a screen height of 1080 and multiplier 0.5 the forward
		// target is 540 and this one is -864.
		LeanTween.moveY(gameObject, -moveToY * 1.6f, time).setEase(LeanTweenType.easeInOutExpo).setDelay(delay);
	}
}

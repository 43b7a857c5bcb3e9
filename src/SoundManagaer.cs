using UnityEngine;

/// <summary>
/// Scene-surviving singleton that plays the game's sounds and applies the stored sound setting.
/// </summary>
public class SoundManagaer : MonoBehaviour
{
	public static SoundManagaer _obj;
	public AudioSource bowledSound, gameOverSound, inGameBGSound, crowdSound, modiStartSound, ballHitSound, mileStoneSound, modiSound;
	public GameObject soundHandler;

	void Awake()
	{
		if (_obj)
		{
			Destroy(gameObject);
		}
		else
		{
			_obj = this;
			DontDestroyOnLoad(this);
		}
	}

	public void PlayBowledSound()
	{
		bowledSound.Play();
	}

	public void GameOverSound()
	{
		gameOverSound.Play();
	}

	public void PlayInGameBGSound()
	{
		inGameBGSound.Play();
	}

	public void PlayCrowdSound()
	{
		crowdSound.Play();
	}

	public void PlayModiStartSound()
	{
		modiStartSound.Play();
	}

	public void StopModiStartSound()
	{
		modiStartSound.Stop();
	}

	public void PlayBallHitSound()
	{
		ballHitSound.Play();
	}

	public void PlayMileStoneSound()
	{
		mileStoneSound.Play();
	}

	public void PlayModiSound()
	{
		modiSound.Play();
	}

	public void StopModiSound()
	{
		modiSound.Stop();
	}

	public void StopAllSounds()
	{
		AudioSource[] sounds = { bowledSound, gameOverSound, inGameBGSound, crowdSound, modiStartSound, ballHitSound, mileStoneSound, modiSound };
		foreach (AudioSource sound in sounds)
		{
			sound.Stop();
		}
	}

	/// <summary>
	/// Shows the "on" or "off" child of soundHandler for the stored setting (SOUND_OFF 0 is on)
	/// and sets the listener volume to match.
	/// </summary>
	public void toggleSoundButton()
	{
		bool on = PlayerPrefs.GetInt("SOUND_OFF") == 0;
		for (int i = 0; i < soundHandler.transform.childCount; i++)
		{
			GameObject child = soundHandler.transform.GetChild(i).gameObject;
			child.SetActive(child.name == (on ? "on" : "off"));
		}
		AudioListener.volume = on ? 1 : 0;
	}

	public void ToggleSound()
	{
		PlayerPrefs.SetInt("SOUND_OFF", PlayerPrefs.GetInt("SOUND_OFF") == 0 ? 1 : 0);
		toggleSoundButton();
	}
}

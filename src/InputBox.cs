/*
 * Checks the typed player name on each call: lowercases it, shows the placeholder only while
 * empty, shows the continue button only from three characters, and stores the name in GameManager
 * and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputBox : MonoBehaviour {

	public GameObject ipText;
	public GameObject dummyObject;
    public GameObject continueButn;
    public GameObject requiredText;

    public void onClickedInputBox(InputField inputField)
    {  
        Debug.Log("1111111111111111111111111111    " + inputField);
        string tempText = ipText.GetComponent<InputField>().text;
        tempText = tempText.ToLower();
        if (tempText.Length>0)
		{
			dummyObject.SetActive(false);
		}
		else
		{
			dummyObject.SetActive(true);
		}
        if (tempText.Length > 2)
        {
            continueButn.SetActive(true);
            requiredText.SetActive(false);
        }
        else
        {
            continueButn.SetActive(false);
            requiredText.SetActive(true);
        }
        GameManager._obj.m_userName = tempText;
        // Saved on every call, even when too short to continue.
        PlayerPrefs.SetString("m_pname",tempText);
	}
}

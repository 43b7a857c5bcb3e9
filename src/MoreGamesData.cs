/*
 * Builds the more-games list: one clickable strip per game reported by ThirdParties, each filled
 * with that game's name and image and opening its link when pressed. Start registers the static
 * instance and builds the grid only when there is at least one game. InitGrid sizes the content
 * and creates the strips once, then SetMoreGamesData renames and fills them. The click handler
 * reads a strip's name back to find its list entry.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MoreGamesData : MonoBehaviour {


    public static MoreGamesData _obj;

    public GameObject m_strip;

    List<GameObject> MoreGamesStripArray;

    GameObject _mgView;
    GameObject _parentMoreGames;

	// Use this for initialization
	void Start () {
        _obj = this;
        // Needs an object named "MoreGamesGrid" in the scene; every strip is parented to it.
        _parentMoreGames = GameObject.Find("MoreGamesGrid");
        MoreGamesStripArray = new List<GameObject>();
        if (ThirdParties.i.TotalNumberOfGames > 0)
        {
            InitGrid();
        }
	}


    void SetGridSize()
    {
        RectTransform _mgRect = transform.GetComponent<RectTransform>();
        if (ThirdParties.i.TotalNumberOfGames > 5)
        {
        	int ExtraSize = ThirdParties.i.TotalNumberOfGames - 5;
            // The first five games fit without extra height; each further game adds 63 units, so 8
            // games give a height of 3 × 63 = 189.
            _mgRect.sizeDelta = new Vector2(0, (63 * ExtraSize));
        }
    }

    public void InitGrid()
    {
        SetGridSize();
        // Strips are made only while the list is empty, so a second call to InitGrid only resizes.
        if (MoreGamesStripArray.Count == 0)
        {
            for (int i = 0; i < ThirdParties.i.TotalNumberOfGames; i++)
            {
                GameObject _mS = Instantiate(m_strip, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                _mS.transform.SetParent(_parentMoreGames.transform);
                // The name starts as the index and is replaced with game_no in SetMoreGamesData.
                // OpenGameLink parses the name back to find the link.
                _mS.name = i.ToString();
                _mS.transform.localScale = new Vector3(1, 1, 1);
                Button btn = _mS.GetComponent<Button>();
                // The lambda captures btn from this iteration, so each listener receives its own
                // strip's button.
                btn.onClick.AddListener(() => { OpenGameLink(btn); });
                MoreGamesStripArray.Add(_mS);

            }
            
            SetMoreGamesData();
        }
    }




    void OpenGameLink(Button strip)
    {
        // A Component's ToString gives "name (type)", so removing the type suffix leaves the
        // object's name. For a strip renamed to game_no "3" this parses to 3 and opens
        // moreGamesList[2].
        string pressedNumber = strip.ToString().Replace(" (UnityEngine.UI.Button)",string.Empty);
        Debug.Log("1111111111     :  " + pressedNumber);
		string url = ThirdParties.i.moreGamesList[ int.Parse(pressedNumber) - 1 ].game_link;
		ThirdParties.i.FlurryEvents( "More Games" );
		ThirdParties.i.GA_LogScreen( "More Games" );
		Application.OpenURL( url );
		
    }

    void SetMoreGamesData()
    {
        for (int i = 0; i < MoreGamesStripArray.Count; i++)
        {
            // Strips beyond the entries in moreGamesList keep their index as name and get no text
            // or image.
            if (ThirdParties.i.moreGamesList.Count >= (i + 1))
            {
                MoreGamesStripArray[i].transform.name = ThirdParties.i.moreGamesList[i].game_no;
                if (ThirdParties.i.moreGamesList[i].image != null)
                {

                    Image[] images = transform.GetChild(i).transform.GetChild(0).GetComponentsInChildren<Image>();
                    foreach (Image image in images)
                    {
                        Texture2D t = (Texture2D)ThirdParties.i.moreGamesList[i].image;
                        // Only the 100 by 100 area from the texture's lower-left corner is used,
                        // pivoted at its centre.
                        Sprite sprite = Sprite.Create(t, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
                        image.sprite = sprite;

                    }
                }

                if (ThirdParties.i.moreGamesList[i].game_name != null)
                {
                    MoreGamesStripArray[i].transform.GetChild(1).GetComponent<Text>().text = ThirdParties.i.moreGamesList[i].game_name;
                }

            }
        }
    }

    public void SetMoreGamesImage()
    {
        // Refreshes images only, leaving names and text as they were set before.
        for (int i = 0; i < ThirdParties.i.TotalNumberOfGames; i++)
        {
            if (ThirdParties.i.moreGamesList[i].image != null && MoreGamesStripArray[i] != null)
            {

                Image[] images = transform.GetChild(i).transform.GetChild(0).GetComponentsInChildren<Image>();
                foreach (Image image in images)
                {
                    Texture2D t = (Texture2D)ThirdParties.i.moreGamesList[i].image;
                    Sprite sprite = Sprite.Create(t, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
                    image.sprite = sprite;

                }
            }
        }
    }
}

/*
 * Drives the level-selection screen. Start shows an interstitial, makes sure at least one level is
 * stored as unlocked, and hides the Lock child on each unlocked level button. Clicking a level
 * moves the Selected highlight to it and, if the level is unlocked, saves its number. Next then
 * loads the scene named after that number.
 */
using UnityEngine;

public class UILevelSelection : MonoBehaviour {

    int unLockedLevels;
    int levelNo;
    int oldLevel =-1;

    public GameObject levelsSelection;
    public int totalLevels;
    public bool isLevelClicked;
    public GameObject loadingScreen;
	// Use this for initialization
	void Start ()
    {
        AdsManager.showAdmobIntrestitial();
        unLockedLevels = PlayerPrefs.GetInt("unlockedLevels");
        // A missing key reads as 0, so on first launch level 1 is stored and then read back.
        if(unLockedLevels == 0)
        {
            PlayerPrefs.SetInt("unlockedLevels", 1);
        }
        unLockedLevels = PlayerPrefs.GetInt("unlockedLevels");
        // The loop starts at child 1 because child i is level i+1. With 3 levels unlocked,
        // children 1 and 2 lose their locks and child 0 is left as it is.
        for (int i = 1; i < unLockedLevels; ++i)
        {
            levelsSelection.transform.GetChild(i).FindChild("Lock").gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnLevelClick(int levelNo)
    {
        // Level numbers start at 1, so level 4 maps to child index 3.
        levelsSelection.transform.GetChild(levelNo - 1).FindChild("Selected").gameObject.SetActive(true);
        if (oldLevel == -1 || oldLevel != levelNo)
        {
            if (oldLevel > -1)
            {
                levelsSelection.transform.GetChild(oldLevel - 1).FindChild("Selected").gameObject.SetActive(false);
            }
            oldLevel = levelNo;
        }

        // A locked level still gets the highlight but cannot be chosen.
        if (levelNo <= unLockedLevels)
        {
            isLevelClicked = true;
            PlayerPrefs.SetInt("levelNumber", levelNo);
        }
    }

    public void OnNextClick()
    {
        if(isLevelClicked)
        {
            isLevelClicked = false;
            loadingScreen.SetActive(true);
            levelNo = PlayerPrefs.GetInt("levelNumber");
        Application.LoadLevel("Level_" + levelNo);
        }
        
    }
    public void OnBackClick()
    {
        
        Application.LoadLevel("ItemSelectionScene");
    }

    public void OnImageClicked(int iconNo)
    {
        if (iconNo == 1)
        {
            Application.OpenURL("market://details?id=com.example.games.title1");
        }
        else if (iconNo == 2)
        {
            Application.OpenURL("market://details?id=com.example.games.title2");
        }
        else if (iconNo == 3)
        {
            Application.OpenURL("market://details?id=com.example.games.title3");

        }
        else if (iconNo == 4)
        {
            Application.OpenURL("market://details?id=com.example.games.title4");


        }
        else if (iconNo == 5)
        {
            Application.OpenURL("market://details?id=com.example.games.title5");

        }


    }
}

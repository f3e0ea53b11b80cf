using UnityEngine;

public class UIMainMenu : MonoBehaviour {

    public GameObject exitPanel;
    public GameObject gamePanel;
	// Use this for initialization
	void Start ()
    {
        AdsManager.loadNetworks();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // GetKeyDown is true only on the frame the key goes down, so this runs once per press.
        // On Android, Escape is also the back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AdsManager.showAdmobIntrestitial();
            gamePanel.SetActive(false);
            exitPanel.SetActive(true);
        }
    }

    public void OnPlayClick()
    {
        Application.LoadLevel("ItemSelectionScene");
    }

    public void OnMoreGamesClick()
    {
        Application.OpenURL("market://search?q=pub:Example Studio");
    }
    public void OnRateUsClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.games.citycar");
    }

    /// <summary>
    /// Only shows the confirmation panel. Quitting happens only in OnYesClick.
    /// </summary>
    public void OnExitClick()
    {
        AdsManager.showAdmobIntrestitial();
        gamePanel.SetActive(false);
        exitPanel.SetActive(true);
    }

    public void OnNoClick()
    {
        exitPanel.SetActive(false);
        gamePanel.SetActive(true);
    }
    public void OnYesClick()
    {
       
        Application.Quit();
        
    }


}

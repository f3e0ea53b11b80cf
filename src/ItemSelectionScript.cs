/*
 * Steps through a row of item objects one at a time with the forward and previous buttons, and
 * loads other scenes on select or back. Select saves the static CameraLerping.carIndex, not this
 * script's own counter, under the SelectedCar key.
 */
using UnityEngine;

public class ItemSelectionScript : MonoBehaviour {
 
    public GameObject[] goItemSelection;

    int startCounter;
    int endCounter;

	// Use this for initialization
	void Start () {
        endCounter = goItemSelection.Length;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnSelectClick()
    {
        PlayerPrefs.SetInt("SelectedCar" , CameraLerping.carIndex);
        
        Application.LoadLevel("UILevelSelection");
        
    }

    public void OnBackClick()
    {
        Application.LoadLevel("UIMainMenu");
    }

    public void OnForwardClick()
    {
        // Unlike CameraLerping, this stops at the last item instead of wrapping around.
        if(startCounter < endCounter-1)
        {
            goItemSelection[startCounter].SetActive(false);
            startCounter = startCounter + 1;
            goItemSelection[startCounter].SetActive(true);
        }
    }

    public void OnPreviousClick()
    {
        
        if (startCounter > 0)
        {
        goItemSelection[startCounter].SetActive(false);
        startCounter = startCounter - 1;
        goItemSelection[startCounter].SetActive(true);
        }
    }
}

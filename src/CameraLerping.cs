using UnityEngine;

public class CameraLerping : MonoBehaviour {
    public GameObject[] UICars;
    public GameObject[] Positions;
    public static bool StartLerp = false;
    public GameObject NPCanvas;
    /// <summary>
    /// Static so ItemSelectionScript can store it as the chosen car. It indexes both Positions and
    /// UICars.
    /// </summary>
    public static int i;
    // Use this for initialization
    void Start () {
        StartLerp = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (StartLerp)
        {
            // Using deltaTime as the lerp factor eases in: the camera slows near the target and
            // never quite arrives.
            transform.position = Vector3.Lerp(transform.position, Positions[i].transform.position, Time.deltaTime);
            transform.LookAt(UICars[i].transform);
        }
       
	}
    public void LerpCamera()
    {
        // Wraps round, so going past the last car returns to car 0.
        if (i == UICars.Length - 1)
        {
            i = 0;
        }

        else
        {
            i++;
        }
        StartLerp = true;
        DisableCanvas();
    }

    public void BackLerpCamera()
    {
        if (i == 0)
        {
            i = UICars.Length -1;
        }
        else
        {
            i--;
        }
        StartLerp = true;
        DisableCanvas();
    }

    public void EnableCanvas()
    {
        NPCanvas.SetActive(true);

    }
    public void DisableCanvas()
    {
        NPCanvas.SetActive(false);
    }
}

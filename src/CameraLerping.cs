/*
 * Eases the camera toward the slot of the selected car and keeps it facing that car while the
 * static StartLerp flag is set. LerpCamera and BackLerpCamera step the static carIndex with
 * wrap-around, restart the lerp and hide NPCanvas. CameraCollisionCube clears the flag to stop the
 * motion.
 */
using UnityEngine;

public class CameraLerping : MonoBehaviour {
    public GameObject[] UICars;
    public GameObject[] Positions;
    public static bool StartLerp = false;
    public GameObject NPCanvas;
    public static int carIndex;
    // Use this for initialization
    void Start () {
        StartLerp = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (StartLerp)
        {
            // Using Time.deltaTime as t closes that fraction of the remaining gap each frame, so
            // the camera slows as it nears the slot.
            transform.position = Vector3.Lerp(transform.position, Positions[carIndex].transform.position, Time.deltaTime);
            transform.LookAt(UICars[carIndex].transform);
        }
       
	}
    public void LerpCamera()
    {
        if (carIndex == UICars.Length - 1)
        {
            carIndex = 0;
        }

        else
        {
            carIndex++;
        }
        StartLerp = true;
        DisableCanvas();
    }

    public void BackLerpCamera()
    {
        if (carIndex == 0)
        {
            carIndex = UICars.Length -1;
        }
        else
        {
            carIndex--;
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

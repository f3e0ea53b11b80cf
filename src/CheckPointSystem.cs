/*
 * Runs a level's checkpoints in order. Start shows the first checkpoint and caps the tagged
 * drivable car's max speed, and each ActivateNext call shows the next one until none remain.
 * Completing or failing the level freezes the car by making its Rigidbody kinematic and sets the
 * matching static flag in GamePlayValues.
 */
using UnityEngine;

public class CheckPointSystem : MonoBehaviour {

    public GameObject[] CheckPoints;
    int current_index;
    int lastIndex;

    public GameObject car;
    public float speed_for_level;
	// Use this for initialization
	void Start () {
        current_index = 0;
        lastIndex = CheckPoints.Length-1;
        CheckPoints[current_index].SetActive(true);
        car = GameObject.FindWithTag("Drivable");
        car.transform.GetComponent<RCCCarControllerV2>().maxspeed = speed_for_level;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void ActivateNext()
    {
        current_index++;

        // With 3 checkpoints, the third call makes the index 3, past lastIndex 2, and completes
        // the level.
        if (current_index > lastIndex)
        {
            LevelCompleted();
        }
        else
        {
            CheckPoints[current_index].SetActive(true);
        }
    }

    public  void LevelCompleted()
    {

        Debug.Log("LevelCompleted");
        GameObject.FindGameObjectWithTag("Drivable").GetComponent<Rigidbody>().isKinematic = true;
        GamePlayValues.islevelCompleted = true;
    }

     public  void LevelFailed()
    {
        GameObject.FindGameObjectWithTag("Drivable").GetComponent<Rigidbody>().isKinematic = true;
        GamePlayValues.isLevelFailed = true;
    }
}

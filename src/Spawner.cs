using UnityEngine;

public class Spawner : MonoBehaviour {
    public GameObject[] cars;
	// Use this for initialization
	 void Awake () {
        // Defaults to car 0. The stored index must be within cars.
        int carNo = PlayerPrefs.GetInt("SelectedCar", 0);

        Instantiate(cars[carNo], transform.position, transform.rotation);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

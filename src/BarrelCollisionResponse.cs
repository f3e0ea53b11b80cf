using UnityEngine;

public class BarrelCollisionResponse : MonoBehaviour {

    public GameObject Manager;
	// Use this for initialization
	void Start () {
        
        // Needs a scene object tagged "Manager" with a CheckPointSystem, looked up once here.
        Manager = GameObject.FindWithTag("Manager");

	}
	
    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.tag == "Barrel")
        {
            Manager.GetComponent<CheckPointSystem>().LevelFailed();
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class CheckPointCollisionResponse : MonoBehaviour {

    public GameObject Manager;
	// Use this for initialization
	void Start () {
        
        
        
	}
	
	void OnTriggerEnter()
    {
        // Hiding the checkpoint stops it from triggering again, so each one advances the sequence
        // only once.
        this.gameObject.SetActive(false);
        Manager.GetComponent<CheckPointSystem>().ActivateNext();
    }
	// Update is called once per frame
	void Update () {
	
	}
}

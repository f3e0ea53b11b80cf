/*
 * Runs when any collider enters this trigger: it stops the static camera lerp in CameraLerping and
 * shows the assigned canvas.
 */
using UnityEngine;

public class CameraCollisionCube : MonoBehaviour {
    public GameObject NPCanvas_at_Collision;
    void Start () {
    }

    void Update () {

    }

    void OnTriggerEnter()
    {
        CameraLerping.StartLerp = false;
        Debug.Log("Collided");
        NPCanvas_at_Collision.SetActive(true);

    }
}

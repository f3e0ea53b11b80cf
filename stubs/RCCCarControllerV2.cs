// Stand-in for the car controller of a third-party driving asset, which can't be had here: it keeps
// the one member that the game sets, the car's top speed, and drives nothing.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float maxspeed;
}

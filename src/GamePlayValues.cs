/*
 * Static flags that scripts share for the control mode, music, pause, and level completion or
 * failure.
 */
using UnityEngine;

public class GamePlayValues : MonoBehaviour {
    public static  bool isButtonsConrtol;
    public static  bool isSteeringConrtol = true;
    public static bool isAccelerometerConrtol;
    public static bool isMusicOn = true;
    public static bool isGamePaused;
    public static bool islevelCompleted;
    public static bool isLevelFailed;
}

/*
 * Static game state shared by every script. Statics keep their values when a scene is reloaded.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    static public GAME_STATE currentState = GAME_STATE.Ready;
    static public PLAY_DIRECT currentDirect;
    static public int currentStageNumber;
    static public bool isPowerMode;
}

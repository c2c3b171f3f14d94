/*
 * Reaching the boat while ascending ends the stage: the darkness turns off, the screen fades and
 * SetNextStage shows the clear panel.
 */
using UnityEngine;

public class UnitBoat : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (GameManager.currentDirect == PLAY_DIRECT.Down)
            return;

        ModuleDark.instance.Toggle(false);
        FadeInOut.instance.ShowFade();
        IngameController.instance.SetNextStage();
    }
}

/*
 * Single-use pickup: the first player to touch it takes the treasure, gets the crown and switches
 * the game to the ascending phase.
 */
using UnityEngine;

public class TreasureBox : MonoBehaviour
{
    private bool isGet;

    void OnTriggerEnter2D(Collider2D other)
    {
        PlayerController player = other.gameObject.GetComponent<PlayerController>();
        if (player == null)
            return;

        if (isGet)
            return;

        isGet = true;
        player.SetTreasureBox();
        gameObject.SetActive(false);

        // The holder is identified by GameObject name. hasPlayer1 is set before UpPlay because
        // UpPlay reads it.
        IngameController.instance.hasPlayer1 = player.name == "Player1";
        IngameController.instance.UpPlay();
        IngameController.instance.UpdateAnim();
        IngameController.instance.player1.ToggleCrown(player.name == "Player1");
        IngameController.instance.player2.ToggleCrown(player.name == "Player2");

    }
}

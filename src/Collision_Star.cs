/*
 * On any trigger contact, hides this pickup, shows txt five units above it for one second and adds
 * 25 to the IngameController score.
 */
using UnityEngine;

public class Collision_Star : MonoBehaviour
{
    public IngameController IC;
    public GameObject txt;

    void OnTriggerEnter2D(Collider2D coll)
    {
        this.gameObject.SetActive(false);
        txt.SetActive(true);
        txt.transform.position = this.gameObject.GetComponent<Transform>().position;
        txt.transform.position = txt.transform.position.AddPosY(5);
        Invoke("Active_false", 1f);

        IC.score = IC.score + 25;
    }
    public void Active_false()
    {
        txt.SetActive(false);
    }
}

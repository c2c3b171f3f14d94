/*
 * On any trigger contact, hides this object, shows txt five units above it for one second and
 * triples the game speed.
 */
using UnityEngine;

public class Collision : MonoBehaviour
{
    public GameObject txt;
    void OnTriggerEnter2D(Collider2D coll)
    {
        this.gameObject.SetActive(false);
        txt.SetActive(true);
        txt.transform.position = this.gameObject.GetComponent<Transform>().position;
        txt.transform.position = txt.transform.position.AddPosY(5);
        Invoke("Active_false", 1f);
        
        // Invoke delays run on scaled time, so at 3x the 8 s reset arrives after about 2.7 real
        // seconds.
        Time.timeScale = 3f;
        Invoke("retern_time", 8f);
    }

    public void Active_false()
    {
        txt.SetActive(false);
    }

    public void retern_time()
    {
        Time.timeScale = 1f;
    }
}

using UnityEngine;

/// <summary>
/// Splash shown when a diver enters the water.
/// </summary>
public class WaterEffect : MonoBehaviour
{
    public void Play()
    {
        gameObject.SetActive(true);
    }
}

using UnityEngine;

/// <summary>
/// Debug keys: light radius, power mode, time speed and extra hearts.
/// </summary>
public class DevelopManager : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            // Each press widens or narrows the darkness mask by 100 units.
            ModuleDark.instance.maskSize += 100;
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            ModuleDark.instance.maskSize -= 100;
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            GameManager.isPowerMode = true;
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            GameManager.isPowerMode = false;
        }
        if (Input.GetKeyDown(KeyCode.U))
        {
            Time.timeScale = 1f;
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            Time.timeScale = 3f;
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            ModuleHeart.instance.PlusHeart();
        }
    }
}

using UnityEngine;

/// <summary>
/// The first press pauses the dive and shows this panel; the next resumes and hides it.
/// </summary>
public class PausePanel : MonoBehaviour
{
    public void OnClickPause()
    {
        bool isPause = !gameObject.activeSelf;
        Time.timeScale = isPause ? 0f : 1f;
        gameObject.SetActive(isPause);
    }
}

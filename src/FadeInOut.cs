/*
 * Fades a full-screen image in or out over one second, reached through a global instance.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FadeInOut : MonoBehaviour
{
    public Image imgFade;

    Color blackAlpha = new Color(0, 0, 0, 0);
    public static FadeInOut instance { get; private set; }

    void Awake()
    {
        instance = this;
    }

    public void ShowFade()
    {
        imgFade.SetAlpha(0);
        imgFade.DOFade(1, 1f);
    }

    public void HideFade()
    {
        imgFade.SetAlpha(1);
        // HideFade deactivates this object when the fade ends, and ShowFade does not reactivate
        // it.
        imgFade.DOFade(0, 1f).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }
}

/*
 * Darkness overlay with a square hole. Setting maskSize resizes the hole and moves the four cover
 * panels to its edges. Toggle fades the whole overlay in or out.
 */
using UnityEngine;
using DG.Tweening;

public class ModuleDark : MonoBehaviour
{
    public static ModuleDark instance { get; private set; }

    public RectTransform rectMask;

    public RectTransform rectUp;
    public RectTransform rectDown;
    public RectTransform rectLeft;
    public RectTransform rectRight;
    public CanvasGroup group;
    public float lightSize;

    private float mMaskSize;
    /// <summary>
    /// For example, 300 gives a 300x300 mask, with the up and down panels at y ±300 and the left
    /// and right panels at x ±300.
    /// </summary>
    public float maskSize
    {
        get { return mMaskSize; }
        set
        {
            mMaskSize = value;
            rectMask.sizeDelta = Vector2.one * mMaskSize;
            rectUp.anchoredPosition = new Vector2(rectUp.anchoredPosition.x, mMaskSize);
            rectDown.anchoredPosition = new Vector2(rectDown.anchoredPosition.x, -mMaskSize);
            rectLeft.anchoredPosition = new Vector2(-mMaskSize, rectLeft.anchoredPosition.y);
            rectRight.anchoredPosition = new Vector2(mMaskSize, rectRight.anchoredPosition.y);
        }
    }

    void Awake()
    {
        instance = this;
        mMaskSize = lightSize;
        maskSize = mMaskSize;
    }

    /// <summary>
    /// Fading in activates the object first; fading out deactivates it once the fade completes.
    /// </summary>
    public void Toggle(bool enable)
    {
        if (enable)
        {
            gameObject.SetActive(true);
            group.DOFade(1, 1f);
        }
        else
            group.DOFade(0, .5f).OnComplete(() => gameObject.SetActive(false));
    }
}

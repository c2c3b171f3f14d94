/*
 * Gives a UI element press feedback. A press fires onClickDown and tweens the scale toward scale.
 * A release after that press fires onClickUp and snaps the scale back to one. SetDim swaps the
 * Image color between gray and the color cached on first use.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SUIButtonDownUp : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    [Range(0.5f,1.5f)]
    public float scale = 0.95f;
    public bool enableButton = true;
    public UnityEvent onClickDown;
    public UnityEvent onClickUp;
	
    private RectTransform mRectTrn;
    private bool mIsDown = false;
    private float mSpeed = 0.08f;
    private Image mImage = null;
    private Color mOriColor;

    private Tweener mTweener = null;

    /// <summary>
    /// Caches components on first use. The RectTransform check makes this run once, so the Image
    /// color saved here stays the one SetDim restores.
    /// </summary>
    private void Init()
    {
        if (mRectTrn != null)
            return;
        mRectTrn = GetComponent<RectTransform>();
        mImage = gameObject.GetComponent<Image>();
        if (mImage != null)
            mOriColor = mImage.color;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Init();
        if (!enableButton)
            return;

        if(onClickDown != null)
            onClickDown.Invoke();
        mIsDown = true;
        mTweener = mRectTrn.DOScale (scale, mSpeed);
        // Makes the tween ignore Time.timeScale, so the press still animates while the game is
        // paused.
        mTweener.SetUpdate (true);

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!enableButton)
            return;

        // A release with no accepted press is ignored, so onClickUp never fires alone. This also
        // guarantees Init already ran, since mIsDown is set only after it.
        if (!mIsDown)
            return;
        if (onClickUp != null)
            onClickUp.Invoke();
        mIsDown = false;
        if (mTweener != null && mTweener.IsPlaying())
            mTweener.Kill();

        // The scale resets at once rather than tweening back.
        mRectTrn.localScale = Vector3.one;
    }

    public void SetDim(bool enable)
    {
        Init();
        if (mImage == null)
            return;
        mImage.color = enable ? Color.gray : mOriColor;
    }
	

}

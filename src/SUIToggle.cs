/*
 * A checkbox control that flips checkObj on each click and reports the new state through
 * onValueChange, while scaling targetRectTrn during a press. enableButton gates pressing,
 * releasing and clicking. SetToggle changes the state without raising the event, and SetDim tints
 * the Image gray.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SUIToggle : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IEventSystemHandler
{
	public GameObject checkObj;

	public RectTransform targetRectTrn;

	[Range(0.5f, 1.5f)]
	public float scale = 0.95f;

	public bool enableButton = true;

	[SerializeField]
	public Toggle.ToggleEvent onValueChange;

	private bool mCurrentCheck;

	private RectTransform mRectTrn;

	private bool mIsDown;

	private float mSpeed = 0.08f;

	private Image mImage;

	private Color mOriColor;

	private Tweener mTweener;

	/// <summary>
	/// Init also falls back to this object's own RectTransform as the press target, and records the
	/// original Image color for SetDim.
	/// </summary>
	private void Init()
	{
		if (mRectTrn == null)
		{
			mRectTrn = GetComponent<RectTransform>();
			mImage = GetComponent<Image>();
			if (mImage != null)
			{
				mOriColor = mImage.color;
			}
			if (targetRectTrn == null)
			{
				targetRectTrn = mRectTrn;
			}
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		Init();
		if (enableButton)
		{
			mIsDown = true;
			// SetUpdate(true) runs the tween on unscaled time, so the press animation plays even
			// when Time.timeScale is 0.
			mTweener = targetRectTrn.DOScale(scale, mSpeed).SetUpdate(isIndependentUpdate: true);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (enableButton && mIsDown)
		{
			mIsDown = false;
			if (mTweener != null && mTweener.IsPlaying())
			{
				mTweener.Kill();
			}
			targetRectTrn.localScale = Vector3.one;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (enableButton)
		{
			// The state is kept locally and starts unchecked, whatever checkObj shows initially.
			mCurrentCheck = !mCurrentCheck;
			checkObj.SetActive(mCurrentCheck);
			if (onValueChange != null)
			{
				onValueChange.Invoke(mCurrentCheck);
			}
		}
	}

	/// <summary>
	/// Listeners hear only about clicks, because this setter never invokes onValueChange.
	/// </summary>
	public void SetToggle(bool enable)
	{
		mCurrentCheck = enable;
		checkObj.SetActive(mCurrentCheck);
	}

	public void SetDim(bool enable)
	{
		Init();
		if (mImage != null)
		{
			// Dimming replaces the color with gray, and undimming restores the color recorded in
			// Init.
			mImage.color = (enable ? Color.gray : mOriColor);
		}
	}
}

/*
 * A tab button that switches its image sprite and text color between the "on" look and the look
 * captured at first Init. It shrinks while pressed through a DOTween scale tween. onClick fires
 * only while the tab is deselected, so clicking the active tab does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SUITab : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IEventSystemHandler
{
	public Text targetText;

	public Image targetImage;

	public Sprite sprOn;

	public Color colorOn;

	public UnityEvent onClick;

	private RectTransform mRectTrn;

	private bool mIsDown;

	[Range(0.5f, 1.5f)]
	public float scale = 0.95f;

	private float mSpeed = 0.08f;

	private Tweener mTweener;

	private Sprite sprOff;

	private Color colorOff;

	private bool mIsOn;

	/// <summary>
	/// The off sprite and color are read from the targets on first use, so they reflect whatever
	/// was showing before the first Select, Deselect or press.
	/// </summary>
	private void Init()
	{
		if (mRectTrn == null)
		{
			mRectTrn = GetComponent<RectTransform>();
			if (targetImage != null)
			{
				sprOff = targetImage.sprite;
			}
			if (targetText != null)
			{
				colorOff = targetText.color;
			}
		}
	}

	public void Select()
	{
		Init();
		mIsOn = true;
		// Unlike Init, Select and Deselect need both targetImage and targetText to be assigned.
		targetImage.sprite = sprOn;
		targetText.color = colorOn;
	}

	public void Deselect()
	{
		Init();
		mIsOn = false;
		targetImage.sprite = sprOff;
		targetText.color = colorOff;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		Init();
		mIsDown = true;
		mTweener = mRectTrn.DOScale(scale, mSpeed);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (mIsDown)
		{
			mIsDown = false;
			// Killing the running tween first stops it from overwriting the scale reset.
			if (mTweener != null && mTweener.IsPlaying())
			{
				mTweener.Kill();
			}
			mRectTrn.localScale = Vector3.one;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (!mIsOn && onClick != null)
		{
			onClick.Invoke();
		}
	}
}

/*
 * Passes pointer clicks on this element to the onClick event; the RectTransform is cached lazily
 * on the first click.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SUISelector : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
	public UnityEvent onClick;

	private RectTransform mRectTrn;

	private void Init()
	{
		if (mRectTrn == null)
		{
			mRectTrn = GetComponent<RectTransform>();
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Init();
		if (onClick != null)
		{
			onClick.Invoke();
		}
	}
}

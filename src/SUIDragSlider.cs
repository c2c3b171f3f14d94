/*
 * Reports the slider's value once per release: onChangeValue receives the current Slider value
 * when the pointer lifts, not on each change during a drag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[RequireComponent(typeof(Slider))]
public class SUIDragSlider : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    [SerializeField]
    public UnityEventFloat onChangeValue;

    private Slider mSlider;

    private void Awake()
    {
        mSlider = GetComponent<Slider>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onChangeValue != null)
            onChangeValue.Invoke(mSlider.value);
    }


}


/// <summary>
/// A concrete subclass lets the Inspector serialize and wire this float event.
/// </summary>
[Serializable]
public class UnityEventFloat : UnityEvent<float>
{
}

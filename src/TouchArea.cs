using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// An area of the touch pad: reports the pointer going down and up on it. Only the active area is
/// shown and takes touches.
/// </summary>
public class TouchArea : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public int ID;
    public Image Image;
    public event Action<PointerEventData> PointerDown;
    public event Action<PointerEventData> PointerUp;

    public void Active(bool state)
    {
        gameObject.SetActive(state);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (PointerDown != null)
            PointerDown(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (PointerUp != null)
            PointerUp(eventData);
    }
}

using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The on-screen joystick: a finger pressed on it and dragged gives PublicMotion, the push from its
/// centre in parts of its radius (length up to 1); letting go gives zero.
/// </summary>
public class JoyMobile : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public static JoyMobile I;
    public Vector2 PublicMotion;
    public bool IsJoyStick;
    public RectTransform Thumb;
    public event Action JoystickLaunched;

    private RectTransform thisTrans;

    void Awake()
    {
        I = this;
        thisTrans = GetComponent<RectTransform>();
    }

    void OnDisable()
    {
        SetDefault();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        IsJoyStick = true;
        OnDrag(eventData);
        if (JoystickLaunched != null)
            JoystickLaunched();
    }

    public void OnDrag(PointerEventData eventData)
    {
        float radius = thisTrans.sizeDelta.x * 0.5f;
        Vector2 centre = thisTrans.position;
        // The push is kept inside the radius, so PublicMotion never grows past length 1.
        Vector2 push = eventData.position - centre;
        if (push.sqrMagnitude > radius * radius)
            push = push.normalized * radius;
        PublicMotion = push / radius;
        if (Thumb != null)
            Thumb.anchoredPosition = push;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        SetDefault();
    }

    void SetDefault()
    {
        IsJoyStick = false;
        PublicMotion = Vector2.zero;
        if (Thumb != null)
            Thumb.anchoredPosition = Vector2.zero;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}

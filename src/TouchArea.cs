using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// An area of the touch pad: reports the pointer going down and up on it.
/// </summary>
public class TouchArea : MonoBehaviour
{
    public int ID;
    public Image Image;
    public event Action<PointerEventData> PointerDown;
    public event Action<PointerEventData> PointerUp;

    public void Active(bool state)
    {
        throw new NotImplementedException();
    }
}

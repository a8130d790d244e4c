using System;
using UnityEngine;

/// <summary>
/// The on-screen joystick.
/// </summary>
public class JoyMobile : MonoBehaviour
{
    public static JoyMobile I;
    public Vector2 PublicMotion;
    public bool IsJoyStick;
    public event Action JoystickLaunched;

    void Awake()
    {
        I = this;
    }

    public void Hide()
    {
        throw new NotImplementedException();
    }

    public void Show()
    {
        throw new NotImplementedException();
    }
}

using System;
using UnityEngine;

/// <summary>
/// A set of elements that report being pressed and released, by their index.
/// </summary>
public class UIPointerDownUpElements : MonoBehaviour
{
    public event Action<int, bool> Callback;

    public void ActiveClickable(int id, bool state)
    {
        throw new NotImplementedException();
    }

    public void ActiveClickable(Clickables id, bool state)
    {
        ActiveClickable((int)id, state);
    }

    public void ActiveAll(bool state)
    {
        throw new NotImplementedException();
    }

    public void SetAllTriggerSprite(Sprite sprite)
    {
        throw new NotImplementedException();
    }

    public void SetTriggerSprite(int id, Sprite sprite)
    {
        throw new NotImplementedException();
    }

    public void SetSprites(int id, Sprite off, Sprite on)
    {
        throw new NotImplementedException();
    }

    public void ShowVisual(int id, bool state)
    {
        throw new NotImplementedException();
    }
}

using System;
using UnityEngine;

/// <summary>
/// A category button of the shop and the house.
/// </summary>
[Serializable]
public class UIShopContainer
{
    public void Active(bool state)
    {
        throw new NotImplementedException();
    }

    public void Init(Sprite active, Sprite inactive)
    {
        throw new NotImplementedException();
    }

    public void Set(DataCategory category)
    {
        throw new NotImplementedException();
    }

    public void SetActiveSprite(bool state)
    {
        throw new NotImplementedException();
    }
}

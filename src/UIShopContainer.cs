using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A category button of the shop and the house: its name, and its sprite while it is the open one.
/// </summary>
[Serializable]
public class UIShopContainer
{
    public GameObject Container;
    public Text Name;
    public Image Background;

    Sprite activeSprite;
    Sprite inactiveSprite;

    public void Active(bool state)
    {
        Container.SetActive(state);
    }

    public void Init(Sprite active, Sprite inactive)
    {
        activeSprite = active;
        inactiveSprite = inactive;
    }

    public void Set(DataCategory category)
    {
        Active(true);
        Name.text = category.Name;
    }

    public void SetActiveSprite(bool state)
    {
        Background.sprite = state ? activeSprite : inactiveSprite;
    }
}

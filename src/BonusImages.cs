using System;
using UnityEngine;

/// <summary>
/// The sprite shown for a kind of gift.
/// </summary>
[Serializable]
public class BonusImages
{
    public GiftType Type;
    public Sprite GiftSprite;
}

using System;
using UnityEngine;

/// <summary>
/// The game's HUD panel with the attack button.
/// </summary>
public class UIGamePanel : MonoBehaviour
{
    public static UIGamePanel I;
    public ButtonAttack AttackButton;
    public event Action<bool> ClickButtonAttack;

    void Awake()
    {
        I = this;
    }
}

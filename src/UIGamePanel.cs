using System;
using UnityEngine;

/// <summary>
/// The game's HUD panel: the attack button's press and release come out as ClickButtonAttack.
/// </summary>
public class UIGamePanel : MonoBehaviour
{
    public static UIGamePanel I;
    public ButtonAttack AttackButton;
    public event Action<bool> ClickButtonAttack;

    void Awake()
    {
        I = this;
        AttackButton.Button.Callback += OnClickAttack;
    }

    void OnClickAttack(int id, bool state)
    {
        if (ClickButtonAttack != null)
            ClickButtonAttack(state);
    }
}

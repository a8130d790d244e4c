using System;
using UnityEngine;

/// <summary>
/// The pause menu: opening it stops the game's time and raises Activity(0, true), closing it lets
/// time run again and raises Activity(0, false).
/// </summary>
public class UIPausePanel : MonoBehaviour
{
    public static UIPausePanel I;
    public GameObject Panel;
    public event Action<int, bool> Activity;

    void Awake()
    {
        I = this;
        Panel.SetActive(false);
    }

    public void Active(bool state)
    {
        Panel.SetActive(state);
        TimeManager.SetScaleTime(state ? 0f : 1f);
        if (Activity != null)
            Activity(0, state);
    }
}

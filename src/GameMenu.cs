using System;
using UnityEngine;

/// <summary>
/// The game's HUD root.
/// </summary>
public class GameMenu : MonoBehaviour
{
    public static GameMenu Instance;

    void Awake()
    {
        Instance = this;
    }

    public void SetParentTakenMoneyView(Transform view)
    {
        throw new NotImplementedException();
    }
}

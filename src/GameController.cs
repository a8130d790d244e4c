using System;
using UnityEngine;

/// <summary>
/// Restarts the level.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    void Awake()
    {
        Instance = this;
    }

    public void RESTART()
    {
        throw new NotImplementedException();
    }
}

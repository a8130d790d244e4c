using System;
using UnityEngine;

/// <summary>
/// The player in the hallway shootout: covers and shooting.
/// </summary>
public class MainCharacterHallwayController : MonoBehaviour
{
    public event Action OnEndShootingAnimation;

    public void NoCover()
    {
        throw new NotImplementedException();
    }

    public void SetCoverType(int type)
    {
        throw new NotImplementedException();
    }

    public void Shooooooting(bool state)
    {
        throw new NotImplementedException();
    }
}

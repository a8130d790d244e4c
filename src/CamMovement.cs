using System;
using UnityEngine;

/// <summary>
/// One camera move of a cutscene.
/// </summary>
[Serializable]
public class CamMovement
{
    public void Init(FlyingCamImproved cam)
    {
        throw new NotImplementedException();
    }

    public void DoMovement(Action onEnd)
    {
        throw new NotImplementedException();
    }
}

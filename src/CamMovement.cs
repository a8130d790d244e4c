using System;
using UnityEngine;

/// <summary>
/// One camera move of a cutscene: the cutscene camera flies to Point (or is put there at once
/// when Instant), then onEnd runs.
/// </summary>
[Serializable]
public class CamMovement
{
    public Transform Point;
    public bool Instant;

    private FlyingCamImproved cam;
    private Action onEnd;

    public void Init(FlyingCamImproved cam)
    {
        this.cam = cam;
    }

    public void DoMovement(Action onEnd)
    {
        if (Instant)
        {
            cam.transform.position = Point.position;
            cam.transform.rotation = Point.rotation;
            if (onEnd != null)
                onEnd();
            return;
        }
        this.onEnd = onEnd;
        cam.OnFlyEnd -= OnFlyEnd;
        cam.OnFlyEnd += OnFlyEnd;
        cam.FlyFromTo(Point);
    }

    private void OnFlyEnd()
    {
        cam.OnFlyEnd -= OnFlyEnd;
        if (onEnd != null)
            onEnd();
    }
}

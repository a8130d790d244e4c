using System;
using UnityEngine;

/// <summary>
/// The check points of the checkpoints race: the main one moves along a course.
/// </summary>
public class CheckpointsCars : MonoBehaviour
{
    public static CheckpointsCars I;
    public TriggerZone MainCheckPoint;
    public event Action Finish;

    void Awake()
    {
        I = this;
    }

    public void ActivateMainCheckPoint()
    {
        throw new NotImplementedException();
    }

    public void DeactivateMainCheckPoint()
    {
        throw new NotImplementedException();
    }

    public void ReachedActiveMainCheckPoint()
    {
        throw new NotImplementedException();
    }

    public void GetNewCourse()
    {
        throw new NotImplementedException();
    }

    public float GetTimeToNextCheckPoint()
    {
        throw new NotImplementedException();
    }

    public bool IsFinish()
    {
        throw new NotImplementedException();
    }
}

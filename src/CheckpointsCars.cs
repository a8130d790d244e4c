using System;
using UnityEngine;

/// <summary>
/// The check points of the checkpoints race. A course is the check points in a random order; the
/// main check point stands on the course's current one, and the last one is the finish: reaching
/// it raises Finish.
/// </summary>
public class CheckpointsCars : MonoBehaviour
{
    public static CheckpointsCars I;
    public TriggerZone MainCheckPoint;
    public Transform[] CheckPoints;
    /// <summary> The speed a leg is timed for, in metres a second. </summary>
    public float SpeedOnCourse = 10f;
    public event Action Finish;

    private Transform[] course;
    private int current;

    void Awake()
    {
        I = this;
        // Subscribed before any mission's handler, so the entry that brings the main check point
        // to the finish does not also finish the race.
        MainCheckPoint.Enter += OnEnterMainCheckPoint;
        GetNewCourse();
    }

    private void OnEnterMainCheckPoint()
    {
        if (IsFinish() && Finish != null)
            Finish();
    }

    public void ActivateMainCheckPoint()
    {
        MainCheckPoint.Active(true);
    }

    public void DeactivateMainCheckPoint()
    {
        MainCheckPoint.Active(false);
    }

    /// <summary>
    /// Moves the main check point on to the course's next check point.
    /// </summary>
    public void ReachedActiveMainCheckPoint()
    {
        if (IsFinish())
            return;

        current++;
        MainCheckPoint.TF.position = course[current].position;
    }

    /// <summary>
    /// Shuffles the check points into a new course and puts the main check point, switched off, on
    /// its start.
    /// </summary>
    public void GetNewCourse()
    {
        course = (Transform[])CheckPoints.Clone();
        for (int i = course.Length - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            Transform t = course[i];
            course[i] = course[j];
            course[j] = t;
        }
        current = 0;
        MainCheckPoint.TF.position = course[0].position;
        DeactivateMainCheckPoint();
    }

    /// <summary>
    /// Seconds to drive from the check point reached last to the current one.
    /// </summary>
    public float GetTimeToNextCheckPoint()
    {
        if (current == 0)
            return 0f;

        return Vector3.Distance(course[current - 1].position, course[current].position) / SpeedOnCourse;
    }

    /// <summary>
    /// True while the main check point stands on the finish.
    /// </summary>
    public bool IsFinish()
    {
        return current == course.Length - 1;
    }
}

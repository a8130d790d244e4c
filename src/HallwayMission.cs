using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hallway shootout: its enemies (mobs) and cover points, whose highlights (lines) show where
/// the hero can go. The hero moves from cover to cover (right, left, or back the way he came); the
/// shootout is won when every enemy is dead.
/// </summary>
public class HallwayMission : MonoBehaviour
{
    public HallwayMissionState MissionState;
    public event Action MissionCompleteEvent;
    public HallwayCoverPoint StartPoint;
    public HallwayCoverPoint[] CoverPoints;
    public EnemyHallway[] Enemies;
    [HideInInspector] public HallwayCoverPoint CurrentCoverPoint;
    [HideInInspector] public HallwayCoverPoint PreviousCoverPoint;

    // The covers the hero came through, the last one first back.
    private List<HallwayCoverPoint> path = new List<HallwayCoverPoint>();

    void Awake()
    {
        DeactivateMobsAndLines();
    }

    public void ActivateMobsAndLines()
    {
        MissionState = HallwayMissionState.IN_PROGRESS;
        foreach (EnemyHallway enemy in Enemies)
        {
            enemy.Revive();
            Healther life = enemy.GetComponent<Healther>();
            life.OnDeath -= OnEnemyDeath;
            life.OnDeath += OnEnemyDeath;
        }
        foreach (HallwayCoverPoint point in CoverPoints)
            point.ActivateHighlight();
    }

    public void DeactivateMobsAndLines()
    {
        foreach (EnemyHallway enemy in Enemies)
        {
            enemy.GetComponent<Healther>().OnDeath -= OnEnemyDeath;
            enemy.gameObject.SetActive(false);
        }
        foreach (HallwayCoverPoint point in CoverPoints)
            point.DeactivateHighlight();
    }

    private void OnEnemyDeath(GameObject enemy)
    {
        foreach (EnemyHallway other in Enemies)
        {
            if (other.GetComponent<Healther>().isLived)
                return;
        }
        MissionState = HallwayMissionState.COMPLETED;
        if (MissionCompleteEvent != null)
            MissionCompleteEvent();
    }

    public void SetStartPoint()
    {
        path.Clear();
        PreviousCoverPoint = null;
        CurrentCoverPoint = StartPoint;
    }

    public bool CheckRightNode()
    {
        return CurrentCoverPoint.RightNode != null;
    }

    public bool CheckLeftNode()
    {
        return CurrentCoverPoint.LeftNode != null;
    }

    public bool CheckParentPoint()
    {
        return PreviousCoverPoint != null;
    }

    public void GoRightNode()
    {
        GoTo(CurrentCoverPoint.RightNode);
    }

    public void GoLeftNode()
    {
        GoTo(CurrentCoverPoint.LeftNode);
    }

    /// <summary>
    /// Back to the cover the hero came from; the one before it becomes the way back.
    /// </summary>
    public void GoBack()
    {
        CurrentCoverPoint = PreviousCoverPoint;
        path.RemoveAt(path.Count - 1);
        PreviousCoverPoint = path.Count > 0 ? path[path.Count - 1] : null;
    }

    private void GoTo(HallwayCoverPoint point)
    {
        path.Add(CurrentCoverPoint);
        PreviousCoverPoint = CurrentCoverPoint;
        CurrentCoverPoint = point;
    }
}

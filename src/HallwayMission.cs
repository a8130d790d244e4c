using System;
using UnityEngine;

/// <summary>
/// The hallway shootout: cover points and the enemies between them.
/// </summary>
public class HallwayMission : MonoBehaviour
{
    public HallwayMissionState MissionState;
    public event Action MissionCompleteEvent;
    public HallwayCoverPoint CurrentCoverPoint;
    public HallwayCoverPoint PreviousCoverPoint;
    public HallwayCoverPoint StartPoint;

    public void ActivateMobsAndLines()
    {
        throw new NotImplementedException();
    }

    public void DeactivateMobsAndLines()
    {
        throw new NotImplementedException();
    }

    public void GoBack()
    {
        throw new NotImplementedException();
    }

    public void GoLeftNode()
    {
        throw new NotImplementedException();
    }

    public void GoRightNode()
    {
        throw new NotImplementedException();
    }

    public void SetStartPoint()
    {
        throw new NotImplementedException();
    }

    public bool CheckLeftNode()
    {
        throw new NotImplementedException();
    }

    public bool CheckRightNode()
    {
        throw new NotImplementedException();
    }

    public bool CheckParentPoint()
    {
        throw new NotImplementedException();
    }
}

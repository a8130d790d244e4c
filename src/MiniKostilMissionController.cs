using System;
using UnityEngine;

/// <summary>
/// Owns the story missions and their completed and failed panels.
/// </summary>
public class MiniKostilMissionController : MonoBehaviour
{
    public static MiniKostilMissionController I;
    public MissionPanels MissionUI;

    [Serializable]
    public class MissionPanels
    {
        public CompletedPanel Completed;
        public FailedPanel Failed;
    }

    [Serializable]
    public class CompletedPanel
    {
        public void Set(int money, int ammo)
        {
            throw new NotImplementedException();
        }
    }

    [Serializable]
    public class FailedPanel
    {
        public void Set(string reason)
        {
            throw new NotImplementedException();
        }
    }

    void Awake()
    {
        I = this;
    }

    public void COMPLETE_MISSION(int id)
    {
        throw new NotImplementedException();
    }
}

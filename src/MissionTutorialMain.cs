using System;
using UnityEngine;

/// <summary>
/// Manager of the tutorial's parts.
/// </summary>
public class MissionTutorialMain : MonoBehaviour
{
    public GlobalData Global = new GlobalData();

    [Serializable]
    public class GlobalData
    {
        public CarInfo PlayerCar;
        public GameObject Crane;
        public GameObject Container;
        public Transform[] ContainerDoors;
    }

    public void TaskComplete()
    {
        throw new NotImplementedException();
    }

    public void TaskFail()
    {
        throw new NotImplementedException();
    }
}

using System;
using UnityEngine;

/// <summary>
/// Manager of the tutorial's mission parts: it starts them in turn, holds what they hand on to
/// each other (Global), restarts a part that fails and, after the last, marks the tutorial done,
/// so that the menu loads the main level from then on.
/// </summary>
public class MissionTutorialMain : MonoBehaviour
{
    public MissionTutorialPart2 Part2;
    public MissionTutorialPart3 Part3;
    public GlobalData Global = new GlobalData();

    private int indCurPart;

    [Serializable]
    public class GlobalData
    {
        public CarInfo PlayerCar;
        public GameObject Crane;
        public GameObject Container;
        public Transform[] ContainerDoors;
    }

    void Start()
    {
        indCurPart = 2;
        Part2.TaskStart(this);
    }

    /// <summary>
    /// The part that ends is released: part 2 hands its crane and container on through Global
    /// before its object goes.
    /// </summary>
    public void TaskComplete()
    {
        switch (indCurPart)
        {
            case 2:
                Part2.TaskRelease();
                indCurPart = 3;
                Part3.TaskStart(this);
                break;
            case 3:
                Part3.TaskRelease();
                indCurPart = 0;
                TutorialComplete();
                break;
        }
    }

    /// <summary>
    /// A failed part starts again from its beginning (only part 2 can fail).
    /// </summary>
    public void TaskFail()
    {
        if (indCurPart == 2)
            Part2.TaskStart(this);
    }

    private void TutorialComplete()
    {
        PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.Save();
        Destroy(gameObject);
    }
}

/*
 * Unity component whose instance is published through a public static field, which is assigned
 * when Unity calls Awake.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIControlViewer : MonoBehaviour
{
    public static UIControlViewer inst;
    void Awake()
    {
        // Each Awake overwrites the field, so if several instances exist, the last one awakened is
        // kept.
        inst = this;
    }
    void Start()
    {

    }
    public void OnClickCarEnterButton()
    {
    }
    void GetOutCar(CarInfo currentCar)
    {
    }
    void OnActivityCar(CarInfo currentCar)
    {
    }
    void ReloadMiniMissionButton()
    {
    }

    public void StartCarMiniMission()
    {

    }
    public void StopCarMiniMission()
    {

    }
}

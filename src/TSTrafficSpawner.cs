using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts the traffic cars on the lanes of TSMainManager at start, each on a free lane point and
/// facing along its lane, and switches them all on or off.
/// </summary>
public class TSTrafficSpawner : MonoBehaviour
{
    public static TSTrafficSpawner I;

    // The cars (StaticCarData ids), given to the lanes in turn.
    public int[] CarIDs;

    readonly List<CarInfo> cars = new List<CarInfo>();

    void Awake()
    {
        I = this;
    }

    void Start()
    {
        TSLaneInfo[] lanes = TSMainManager.Instance.lanes;
        for (int i = 0; i < CarIDs.Length; i++)
        {
            int lane = i % lanes.Length;
            TSLaneInfo.TSPoints[] points = lanes[lane].points;
            // The last point has no way on to face.
            for (int p = 0; p < points.Length - 1; p++)
            {
                if (TSNavigation.IsReserved(lane, p))
                    continue;
                Color color;
                StaticCarData.GetRandomColorCarByID(CarIDs[i], out color);
                CarInfo car = StaticDataObjects.Cars.CreateGameCarByIDAtPosition(CarIDs[i] - 1, points[p].point,
                    Quaternion.LookRotation(points[p + 1].point - points[p].point), color);
                car.Navigation.enabled = true;
                car.Navigation.Reserve(lane, p);
                cars.Add(car);
                break;
            }
        }
    }

    /// <summary>
    /// Switches the cars still in traffic (on a lane and alive); not immediately leaves the ones
    /// the player can see as they are.
    /// </summary>
    public void ActiveAllCars(bool state, bool immediately)
    {
        foreach (CarInfo car in cars)
            if (car && car.Navigation.Lane >= 0 && car.LifeControl.Lifes > 0f && (immediately ||
                (car.TF.position - Player.CurrentObjectPlayerControl.position).sqrMagnitude > GLOBAL_STATIC_INFO.DefaultRenderSqrDistance))
                car.GO.SetActive(state);
    }
}

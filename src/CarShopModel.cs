using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A car in the car shop and in the garage. The player data keeps each bought car as 1 and the car
/// taken out of the garage as 2; taking one out brings it ahead of the player.
/// </summary>
public class CarShopModel : ShopModel
{
    readonly CarModel2 car;
    int state;

    public CarShopModel(int id)
    {
        car = new CarModel2 { ID = id, Name = StaticDataObjects.Cars.GetInfo(id).Name, Kind = (CarsKinds)id };
        Item = car;
        Init();
    }

    public override void Init()
    {
        ID = car.ID;
        Name = car.Name;
        GLOBAL_STATIC_INFO.PD.CarTypes.TryGetValue(ID, out state);
        Available = (byte)(state > 0 ? 1 : 0);
    }

    protected override int Price
    {
        get { return car.price; }
    }

    protected override bool InUse
    {
        get { return state == 2; }
    }

    public override GameObject GetObject()
    {
        return Object.Instantiate(StaticDataObjects.Cars.GetPrefab(ID, 0));
    }

    public override Stats[] ViewStats()
    {
        return StaticDataObjects.Cars.ViewStats(car.Kind);
    }

    protected override void Open()
    {
        GLOBAL_STATIC_INFO.PD.CarTypes[ID] = 1;
    }

    protected override void Use()
    {
        Dictionary<int, int> cars = GLOBAL_STATIC_INFO.PD.CarTypes;
        foreach (int id in new List<int>(cars.Keys))
        {
            cars[id] = 1;
        }
        cars[ID] = 2;
        Transform player = Player.Info.TF;
        CarShopController.Instance.CreateCar(car.Kind, player.position + player.forward * 10f + Vector3.up * 2f, player.rotation);
    }
}

using System;
using UnityEngine;

/// <summary>
/// Creates the cars of the catalogue.
/// </summary>
public class CarShopController
{
    public static CarShopController Instance = new CarShopController();

    public GameObject CreateCar(CarsKinds kind, Vector3 position, Quaternion rotation)
    {
        throw new NotImplementedException();
    }
}

using UnityEngine;

/// <summary>
/// Brings cars of the catalogue into the game: the bonus car and the car taken out of the garage.
/// </summary>
public class CarShopController
{
    public static CarShopController Instance = new CarShopController();

    public GameObject CreateCar(CarsKinds kind, Vector3 position, Quaternion rotation)
    {
        return StaticDataObjects.Cars.CreateGameCarByIDAtPosition((int)kind, position, rotation, Color.white).gameObject;
    }
}

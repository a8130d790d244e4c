using UnityEngine;

/// <summary>
/// The car catalogue (StaticDataObjects.Cars) as the game's objects ask for it: a car's id here is
/// CarDetails.ID, the catalogue id plus one. Also the car effects' prefabs, by name.
/// </summary>
public static class StaticCarData
{
    const string pathEffects = "Effects/";

    // The paint a car can take.
    static readonly Color[] colors =
    {
        Color.white, Color.black, Color.gray, new Color(0.7f, 0.1f, 0.1f), new Color(0.1f, 0.2f, 0.6f),
        new Color(0.1f, 0.4f, 0.2f), new Color(0.9f, 0.8f, 0.2f), new Color(0.6f, 0.6f, 0.65f)
    };

    public static int CountCars
    {
        get
        {
            int count = 0;
            for (int i = 0; StaticDataObjects.Cars.GetData(i) != null; i++)
                count += StaticDataObjects.Cars.GetData(i).Items.Length;
            return count;
        }
    }

    /// <summary>
    /// The in-game prefab of the car.
    /// </summary>
    public static GameObject GetPrefabCarID(int id)
    {
        return StaticDataObjects.Cars.GetPrefab(id - 1, 2);
    }

    public static GameObject Get(string name)
    {
        return Resources.Load(pathEffects + name) as GameObject;
    }

    /// <summary>
    /// A parked car of a random colour.
    /// </summary>
    public static void CreateCarByIDAtPosition(int id, Vector3 position, Quaternion rotation)
    {
        Color color;
        GetRandomColorCarByID(id, out color);
        StaticDataObjects.Cars.CreateGameCarByIDAtPosition(id - 1, position, rotation, color);
    }

    public static bool GetRandomColorCarByID(int id, out Color color)
    {
        color = colors[Random.Range(0, colors.Length)];
        return IsColorByID(id);
    }

    /// <summary>
    /// Only the cars of the catalogue are painted.
    /// </summary>
    public static bool IsColorByID(int id)
    {
        return StaticDataObjects.Cars.GetInfo(id - 1) != null;
    }
}

/// <summary>
/// Car kinds of the catalogue; the value is the car's ID.
/// </summary>
public enum CarsKinds
{
    Dominator
}

/// <summary>
/// Vehicle categories.
/// </summary>
public enum CategoryVehicle
{
    CAR
}

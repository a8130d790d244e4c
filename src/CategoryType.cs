/// <summary>
/// The parts of the catalogue a shop sells and the house keeps: the wardrobe, the garage, the guns.
/// </summary>
public enum CategoryType
{
    CLOTHES,
    CARS,
    WEAPONS
}

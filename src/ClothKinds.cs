/// <summary>
/// Clothes kinds of the catalogue; the value is the item's ID.
/// </summary>
public enum ClothKinds
{
    JasonD = 0,
    WildTiger = 1,
    Grin = 2,
    Panda = 3
}

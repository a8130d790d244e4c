/// <summary>
/// Clothes sub-types of the catalogue; the value is the item's category ID.
/// </summary>
public enum ClothesSubTypes
{
    MASKS = 1
}

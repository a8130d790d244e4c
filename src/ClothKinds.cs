/// <summary>
/// Clothes kinds of the catalogue; the value is the item's ID.
/// </summary>
public enum ClothKinds
{
}

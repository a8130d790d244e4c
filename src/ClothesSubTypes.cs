/// <summary>
/// Clothes sub-types of the catalogue.
/// </summary>
public enum ClothesSubTypes
{
}

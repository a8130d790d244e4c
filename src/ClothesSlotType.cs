/// <summary>
/// Where an item of clothes is worn.
/// </summary>
public enum ClothesSlotType
{
    HEAD,
    BODY
}

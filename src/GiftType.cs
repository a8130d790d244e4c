/// <summary>
/// What a quick bonus gives.
/// </summary>
public enum GiftType
{
    HEALTH,
    ARMOR,
    COP_STARS,
    AMMO,
    UNIQUE_CAR
}

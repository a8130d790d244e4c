/// <summary>
/// What a quick bonus gives; the value is the bonus's key in BonusesController.
/// </summary>
public enum GiftType
{
    HEALTH = 0,
    ARMOR = 1,
    AMMO = 2,
    COP_STARS = 3,
    UNIQUE_CAR = 4
}

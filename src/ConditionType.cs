/// <summary>
/// Conditions on the player's data that make a caller ring.
/// </summary>
public enum ConditionType
{
    MONEY,
    GUN_AVAILABLE,
    HAS_GUN_AND_AMMO,
    CURRENT_NUMBER_MISSION_COMPLETE
}

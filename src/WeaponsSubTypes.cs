/// <summary>
/// Weapon sub-types: nine values that the weapon cycle steps through. A weapon's sub-type has the
/// same value as its kind; PISTOLS, RIFLES and SHOTGUNS name the same weapons as GLOCK, M4 and
/// SHOTGUN, and HandToHand is the fists.
/// </summary>
public enum WeaponsSubTypes
{
    GLOCK = 0,
    PISTOLS = GLOCK,
    FISTS = 1,
    HandToHand = FISTS,
    SHOTGUN = 2,
    SHOTGUNS = SHOTGUN,
    M4 = 3,
    RIFLES = M4,
    CARABIN = 4,
    MELEE = 5,
    COUNT_ELEMS = 9
}

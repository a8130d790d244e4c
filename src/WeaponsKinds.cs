/// <summary>
/// Weapon kinds; the value is the weapon's ID in the player data (ammo and open weapons) and in the
/// catalogue.
/// </summary>
public enum WeaponsKinds
{
    PISTOL = 0,
    SHOTGUN = 2,
    M4 = 3,
    SNIPER = 4,
    COUNT_ELEMS = 6
}

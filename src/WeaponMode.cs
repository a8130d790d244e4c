/// <summary>
/// How a weapon is aimed: free, or in the hallway shootout.
/// </summary>
public enum WeaponMode
{
    CUSTOM,
    HALLWAY
}

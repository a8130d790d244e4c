/// <summary>
/// Health and armour packs.
/// </summary>
public enum TypePackage
{
    FirstAid,
    Armor
}

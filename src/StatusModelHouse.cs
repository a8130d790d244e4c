/// <summary>
/// Whether a house item can be used.
/// </summary>
public enum StatusModelHouse
{
    CanUse
}

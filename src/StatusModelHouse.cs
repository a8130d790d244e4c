/// <summary>
/// Whether an owned item in the house can be used, or is in use already.
/// </summary>
public enum StatusModelHouse
{
    CanUse,
    Used
}

/// <summary>
/// Mode of the store and home panel.
/// </summary>
public enum MyObjectType
{
    SHOP,
    HOUSE
}


/// <summary>
/// Properties of the items.
/// </summary>
public class ITEM_PROPERTIES
{
    public class STATS
    {
    }
}

/// <summary>
/// A category of the catalogue: its ceiling stats and its items, each marked with the category's ID.
/// </summary>
public abstract class TemplateData<T> : IdentifierClass where T : IdentifierClass
{
    public T MaxStats;
    public T[] Items;

    protected void Init(int id, T maxStats, T[] items)
    {
        ID = id;
        MaxStats = maxStats;
        Items = items;
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Type = id;
        }
    }

    public abstract Stats[] ViewStats(T info);
}

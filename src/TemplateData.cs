/// <summary>
/// A category of the catalogue: its ceiling stats and its items.
/// </summary>
public abstract class TemplateData<T> : IdentifierClass
{
    public T MaxStats;
    public T[] Items;

    protected void Init(int id, T maxStats, T[] items)
    {
        ID = id;
        MaxStats = maxStats;
        Items = items;
    }

    public abstract Stats[] ViewStats(T info);
}

/// <summary>
/// A stat of an item: its name and its value from 0 to 1.
/// </summary>
public class Stats
{
    public string Name;
    public float Value;
}

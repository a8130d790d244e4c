using System;

/// <summary>
/// A category of the shop or the house: its ID and name, its items' IDs and whether it has any.
/// </summary>
[Serializable]
public class DataCategory
{
    public int ID;
    public string Name;
    public int[] Types;
    public bool Available;
}

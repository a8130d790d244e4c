using System;
using UnityEngine;

/// <summary>
/// A category of the shop or the house: its ID, its item types and whether it is open.
/// </summary>
[Serializable]
public class DataCategory
{
    public int ID;
    public int[] Types;
    public bool Available;
}

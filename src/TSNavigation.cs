using System;
using UnityEngine;

/// <summary>
/// A traffic car's navigation over the lanes, with the points it reserves.
/// </summary>
public class TSNavigation : MonoBehaviour
{
    [Serializable]
    public class TSReservedPoints
    {
    }

    public void UnreserveAll(bool state)
    {
        throw new NotImplementedException();
    }
}

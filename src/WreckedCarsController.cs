using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the wrecks of the level's destroyed cars until they are cleared.
/// </summary>
public class WreckedCarsController : MonoBehaviour
{
    public static WreckedCarsController I;

    readonly List<GameObject> wrecks = new List<GameObject>();

    void Awake()
    {
        I = this;
    }

    public void Add(GameObject wreck)
    {
        wrecks.Add(wreck);
    }

    public void Clear()
    {
        foreach (GameObject wreck in wrecks)
            Destroy(wreck);
        wrecks.Clear();
    }
}

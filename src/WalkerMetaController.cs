using System;
using UnityEngine;

/// <summary>
/// Spawns the walkers around the player.
/// </summary>
public class WalkerMetaController : MonoBehaviour
{
    public static WalkerMetaController I;
    public bool IsSpawningOnDistance = true;
    public float MaxRadiusSpawn = 100f;

    void Awake()
    {
        I = this;
    }

    public void DespawnAll()
    {
        throw new NotImplementedException();
    }
}

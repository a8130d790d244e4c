using System;
using UnityEngine;

/// <summary>
/// A car's life: damage lowers it, and at zero the car dies.
/// </summary>
public class CarLife : VehicleLife
{
    public bool Immortal;
    public float MaxLifes = 1000f;

    public override event Action<GameObject> OnDeath;
    public override event Action<GameObject> OnAfterDeath;

    public void SetDamage(float damage)
    {
        throw new NotImplementedException();
    }

    public void SetDefault()
    {
        throw new NotImplementedException();
    }
}

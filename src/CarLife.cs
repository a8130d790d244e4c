using System;
using UnityEngine;

/// <summary>
/// A car's life: damage lowers it, and at zero the car explodes, its wreck takes its place and the
/// car goes off. Switching the car on again gives it full life.
/// </summary>
public class CarLife : VehicleLife
{
    public bool Immortal;
    public float MaxLifes = 1000f;
    public float Lifes;

    public override event Action<GameObject> OnDeath;
    public override event Action<GameObject> OnAfterDeath;

    void OnEnable()
    {
        SetDefault();
    }

    public void SetDamage(float damage)
    {
        if (Immortal || Lifes <= 0f)
            return;
        Lifes -= damage;
        if (Lifes > 0f)
            return;
        Lifes = 0f;
        if (OnDeath != null)
            OnDeath(gameObject);

        Transform tf = transform;
        VisualEffectController.AddExplosion(new DefaultParameters(tf.position, tf.rotation));
        GameObject wreck = Instantiate(StaticDataObjects.Cars.GetPrefab(GetComponent<CarInfo>().ID.ID, 1), tf.position, tf.rotation);
        if (WreckedCarsController.I != null)
            WreckedCarsController.I.Add(wreck);
        gameObject.SetActive(false);

        if (OnAfterDeath != null)
            OnAfterDeath(gameObject);
    }

    public void SetDefault()
    {
        Lifes = MaxLifes;
    }
}

/*
 * After one frame, pushes each distinct rigidbody within RadiusForce*Multiplier with an impulse
 * explosion force scaled by its mass. Vehicles whose CarLife is Immortal are skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExplosionPhysicsForce : MonoBehaviour
{

    public float RadiusForce = 7f, explosionForce = 4f, Multiplier = 1f;

    IEnumerator Start()
    {
        // wait one frame because some explosions instantiate debris which should then
        // be pushed by physics force
        yield return null;

        float radiusForce = RadiusForce * Multiplier;

        var position = transform.position;
        Collider[] colliders = Physics.OverlapSphere(position, radiusForce);
        List<Rigidbody> rigidbodies = new List<Rigidbody>();

        for (int i = colliders.Length - 1; i >= 0; i--)
        {
            Collider tmpC = colliders[i];
            Rigidbody rb = tmpC.attachedRigidbody;

            // The list stops a rigidbody with several colliders from being pushed more than once.
            // Immortal vehicles are listed before being skipped, so their other colliders are
            // ignored as well.
            if (rb != null && !rigidbodies.Contains(rb))
            {
                rigidbodies.Add(rb);
                // check for vehicles
                CarLife tmpLife = rb.GetComponent<CarLife>();
                if (tmpLife != null && tmpLife.Immortal)
                {
                    continue;
                }
                // Scaling by mass makes the resulting velocity change independent of the body's
                // weight. Multiplier also serves as the upwards modifier.
                rb.AddExplosionForce(rb.mass * explosionForce * Multiplier, position, radiusForce, Multiplier, ForceMode.Impulse);
            }
        }

    }
}

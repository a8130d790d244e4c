/*
 * On start, damages everything inside RadiusShake that has a Healther, or failing that a CarLife,
 * with a linear falloff between MinRadiusDamage and RadiusDamage. If the player's controlled
 * object is within RadiusShake, the camera shakes. A character loses a share of its current Health
 * and a vehicle a share of its MaxLifes.
 */
using UnityEngine;

public class ExplosionDamage : MonoBehaviour
{
    public float RadiusShake = 30f;              // Distance from explosion that causes camera to shake
    public float RadiusDamage = 15f;              // Distance from explosion that causes damage to characters and vehicles
    public float MinRadiusDamage = 5f;              // Distance from explosion inside which damage is maximized

    void Start()
    {
        AddDamage();
    }

    public void AddDamage()
    {
        var position = transform.position;

        Collider[] colliders = Physics.OverlapSphere(position, RadiusShake);
        // Falloff factor per unit of distance: with the defaults 15 and 5, k = 0.1.
        float k = 1f / (RadiusDamage - MinRadiusDamage);
        foreach (Collider collider in colliders)
        {
            Healther health = collider.GetComponent<Healther>();

            if (health != null)
            {
                // The clamp keeps the damage radius at least 1, but k above still uses the
                // unclamped RadiusDamage.
                float radiusDamage = Mathf.Clamp(RadiusDamage, 1f, float.MaxValue);
                // Explosion reaches the root of the character's collider
                float exDistance = (collider.transform.position - position).magnitude;
                if (exDistance < radiusDamage)
                {
                    // Raising close hits to MinRadiusDamage caps the share at 1. With the
                    // defaults, a hit at distance 3 is treated as 5, giving (15-5)*0.1 = 1, the
                    // full Health. A hit at distance 10 gives 0.5.
                    if (exDistance - MinRadiusDamage < 0f)
                        exDistance = MinRadiusDamage;

                    // The int cast truncates, so small shares can round down to zero damage.
                    health.TakeDamage((int)(health.Health * (radiusDamage - exDistance) * k), false, null);

                    MyCharScript mcs = health.GetComponent<MyCharScript>();
                    if (mcs)
                        mcs.FallBackAndGetUp();
                }

                // The shake uses the wider RadiusShake, so it also fires when the player is
                // outside the damage radius.
                if (health.gameObject.transform == Player.CurrentObjectPlayerControl)
                    FreeLookCam.I.ShakeIt(0.4f, 0.2f);
            }
            else
            {
                // Vehicles are checked only when the collider has no Healther.
                CarLife cl = collider.GetComponent<CarLife>();

                if (cl != null)
                {
                    float radiusDamage = Mathf.Clamp(RadiusDamage, 1f, float.MaxValue);
                    // Explosion reaches the root of the vehicle's collider
                    float exDistance = (collider.transform.position - position).magnitude;
                    if (exDistance < radiusDamage)
                    {
                        if (exDistance - MinRadiusDamage < 0f)
                            exDistance = MinRadiusDamage;

                        cl.SetDamage(cl.MaxLifes * (radiusDamage - exDistance) * k);
                    }

                    if (cl.gameObject.transform == Player.CurrentObjectPlayerControl)
                        FreeLookCam.I.ShakeIt(0.4f, 0.2f);
                }
            }
        }
    }
}

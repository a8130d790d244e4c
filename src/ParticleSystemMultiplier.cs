using UnityEngine;

// this script scales the size, speed and lifetime of a particle system and its children,
// then restarts it.

public class ParticleSystemMultiplier : MonoBehaviour
{
    public float multiplier = 1f;

    void Start()
    {
        var systems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem system in systems)
        {
            system.startSize *= multiplier;
            system.startSpeed *= multiplier;
            // Lifetime scales by only half the change: a multiplier of 3 gives a lifetime factor
            // of 2.
            system.startLifetime *= Mathf.Lerp(multiplier, 1f, 0.5f);
            // Clearing and replaying makes the new sizes apply to a system that may already be
            // emitting.
            system.Clear();
            system.Play();
        }
    }
}

using UnityEngine;

/// <summary>
/// Handles the hits a character takes from what collides with it: a vehicle that runs into a
/// living character fast enough hurts it by its speed and knocks it down; other hits do nothing.
/// </summary>
public static class CollisionManager
{
    public const float MinSpeedToHit = 5f;
    public const float DamageBySpeed = 5f;

    public static void CollisionEnterCharacter(CharacterInfo character, Collision coll)
    {
        if (coll.rigidbody == null || coll.rigidbody.GetComponent<VehicleInfo>() == null || !character.LifeControl.isLived)
            return;
        float speed = coll.relativeVelocity.magnitude;
        if (speed < MinSpeedToHit)
            return;
        character.LifeControl.TakeDamage((int)(speed * DamageBySpeed), true, coll.rigidbody.gameObject);
        if (character.LifeControl.isLived)
            character.Character.FallBackAndGetUp();
    }
}

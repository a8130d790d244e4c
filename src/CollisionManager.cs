using System;
using UnityEngine;

/// <summary>
/// Handles the hits a character takes from what collides with it.
/// </summary>
public static class CollisionManager
{
    public static void CollisionEnterCharacter(CharacterInfo character, Collision coll)
    {
        throw new NotImplementedException();
    }
}

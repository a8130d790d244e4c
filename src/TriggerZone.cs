using System;
using UnityEngine;

/// <summary>
/// A zone that raises Enter when the player or the player's car comes in.
/// </summary>
public class TriggerZone : MonoBehaviour
{
    public event Action Enter;

    public Transform TF { get { return transform; } }

    /// <summary> True for the body the player controls now: the character, or the car it drives. </summary>
    public static bool ConditionsEnterPlayerOrPlayerCar(GameObject sender)
    {
        return sender != null && Player.CurrentObjectPlayerControl != null && sender.transform == Player.CurrentObjectPlayerControl;
    }

    /// <summary> The body that came in: the collider's rigidbody object, or the collider's own. </summary>
    public static GameObject Sender(Collider other)
    {
        return other.attachedRigidbody != null ? other.attachedRigidbody.gameObject : other.gameObject;
    }

    public void Active(bool state)
    {
        gameObject.SetActive(state);
    }

    void OnTriggerEnter(Collider other)
    {
        if (ConditionsEnterPlayerOrPlayerCar(Sender(other)) && Enter != null)
            Enter();
    }
}

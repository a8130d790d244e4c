using UnityEngine;

/// <summary>
/// A fist of a character, the hitting part of melee: while active, its trigger collider hurts the
/// first character it touches.
/// </summary>
public class Fist : MonoBehaviour
{
    public int Damage = 10;
    private Collider hitCollider;
    private Healther owner;

    void Awake()
    {
        hitCollider = GetComponent<Collider>();
        owner = GetComponentInParent<Healther>();
    }

    public void Active(bool state)
    {
        hitCollider.enabled = state;
    }

    void OnTriggerEnter(Collider other)
    {
        Healther healther = other.GetComponentInParent<Healther>();
        if (healther != null && healther != owner)
            healther.TakeDamage(Damage, false, owner != null ? owner.gameObject : gameObject);
    }
}

/*
 * Drops money where its character dies by listening to the character's death event only while this
 * component is enabled.
 */
using UnityEngine;

public class ControllerBabloDrop : MonoBehaviour
{
    private CharacterInfo character;

    void Awake()
    {
        character = GetComponent<CharacterInfo>();
    }

    void OnEnable()
    {
        character.LifeControl.OnDeath += OnDeath;
    }

    void OnDisable()
    {
        character.LifeControl.OnDeath -= OnDeath;
    }

    void OnDeath(GameObject sender)
    {
        Vector3 dropPosition = sender.transform.position;
        PullOutObjects.DropBablo(-1, ref dropPosition);
    }
}

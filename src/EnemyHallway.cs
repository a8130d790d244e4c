using UnityEngine;

/// <summary>
/// An enemy of the hallway shootout: from its place it turns to the hero and fires at him every
/// ShotTime seconds while he is within AttackDistance. Its rounds fly as rays, so a cover between
/// them stops them.
/// </summary>
[RequireComponent(typeof(CharacterInfo))]
public class EnemyHallway : MonoBehaviour
{
    public float AttackDistance = 30f;
    public float ShotTime = 1f;

    private CharacterInfo character;
    private Vector3 place;
    private Quaternion heading;
    private float nextShot;

    void Awake()
    {
        character = GetComponent<CharacterInfo>();
        place = transform.position;
        heading = transform.rotation;
    }

    /// <summary>
    /// Back at its place, alive with full health, with its weapon in hand.
    /// </summary>
    public void Revive()
    {
        gameObject.SetActive(true);
        character.Character.SetDefault(place, heading, true);
        character.WeaponControl.ChooseWeapon(character.WeaponControl.CurrentTypeWeapon);
        nextShot = Time.time + ShotTime;
    }

    void Update()
    {
        if (!character.LifeControl.isLived || Player.Info == null || !Player.Info.LifeControl.isLived)
            return;
        Vector3 chest = Vector3.up * 1.4f;
        Vector3 toHero = Player.Info.TF.position - character.TF.position;
        if (toHero.sqrMagnitude > AttackDistance * AttackDistance)
            return;
        toHero.y = 0f;
        character.TF.rotation = Quaternion.LookRotation(toHero);
        if (Time.time < nextShot)
            return;
        nextShot = Time.time + ShotTime;
        Vector3 from = character.TF.position + chest;
        character.WeaponControl.MakeAShot(new Ray(from, Player.Info.TF.position + chest - from));
    }
}

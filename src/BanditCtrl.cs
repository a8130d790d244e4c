using UnityEngine;

/// <summary>
/// A bandit's behaviour: attacks whoever it is set on, until one of them is dead. A band is the
/// bandits under one parent.
/// </summary>
public class BanditCtrl : MonoBehaviour
{
    public float AttackDistance = 15f;
    private CharacterInfo character;
    private Transform target;

    void Awake()
    {
        character = GetComponent<CharacterInfo>();
    }

    void Start()
    {
        // Takes in hand the weapon its Weapon is set to.
        if (character.WeaponControl != null)
            character.WeaponControl.ChooseWeapon(character.WeaponControl.CurrentTypeWeapon);
    }

    /// <summary> Sets this bandit on the target; with all, the whole band. </summary>
    public void AttackBand(Transform target, bool all)
    {
        if (all && transform.parent != null)
        {
            foreach (BanditCtrl bandit in transform.parent.GetComponentsInChildren<BanditCtrl>())
                bandit.target = target;
        }
        this.target = target;
    }

    void Update()
    {
        if (target != null && !Fight(character, target, AttackDistance))
            target = null;
    }

    /// <summary>
    /// One frame of a fight: out of reach the character runs at the target; in reach it turns to it
    /// and shoots with its weapon, or punches without one. False when the fight is over.
    /// </summary>
    public static bool Fight(CharacterInfo character, Transform target, float attackDistance)
    {
        Healther targetHealther = target.GetComponentInParent<Healther>();
        if (!character.LifeControl.isLived || targetHealther == null || targetHealther.HP <= 0)
        {
            if (character.AI != null)
                character.AI.Active(false);
            return false;
        }
        Weapon weapon = character.WeaponControl;
        bool armed = weapon != null && weapon.PW != null;
        float reach = armed ? attackDistance : character.DamagerControl.DistanceToTarget;
        Vector3 toTarget = target.position - character.TF.position;
        if (toTarget.sqrMagnitude > reach * reach)
        {
            if (character.AI != null)
            {
                character.AI.SetTarget(target);
                character.AI.Active(true);
            }
            return true;
        }
        if (character.AI != null)
            character.AI.Active(false);
        toTarget.y = 0f;
        if (toTarget.sqrMagnitude > 0f)
            character.TF.rotation = Quaternion.LookRotation(toTarget);
        if (armed)
            weapon.MakeAShot(targetHealther);
        else if (!character.DamagerControl.FightMode)
            character.DamagerControl.FightOn(true);
        return true;
    }
}

using UnityEngine;

/// <summary>
/// A policeman's behaviour: stands by until set on a target, then attacks it as a bandit does.
/// </summary>
public class Policeman : MonoBehaviour
{
    public PolicemanState behaviorType;
    public float AttackDistance = 20f;
    private CharacterInfo character;
    private Transform target;

    void Awake()
    {
        character = GetComponent<CharacterInfo>();
    }

    void Start()
    {
        if (character.WeaponControl != null)
            character.WeaponControl.ChooseWeapon(character.WeaponControl.CurrentTypeWeapon);
    }

    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    void Update()
    {
        if (behaviorType == PolicemanState.Attack && target != null && !BanditCtrl.Fight(character, target, AttackDistance))
        {
            target = null;
            behaviorType = PolicemanState.Idle;
        }
    }
}

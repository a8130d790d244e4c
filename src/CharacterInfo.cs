/*
 * Gathers references to the character's transform, parent, physics, animator and gameplay
 * components into public fields, so other scripts reach them through one component. The lookups
 * run once in Awake, or earlier if another script calls Init first.
 */
using UnityEngine;

public class CharacterInfo: MonoBehaviour
{
    [HideInInspector] public Transform TF;
    [HideInInspector] public Transform Parent;
    [HideInInspector] public GameObject GO;
    [HideInInspector] public Rigidbody RB;
    [HideInInspector] public Animator Anim;
    [HideInInspector] public CapsuleCollider CLD;
    [HideInInspector] public Healther LifeControl;
    [HideInInspector] public Weapon WeaponControl;
    [HideInInspector] public MeleeCombat DamagerControl;
    [HideInInspector] public ControllerBabloDrop MoneyControl;
    [HideInInspector] public ThirdPC MoveControl;
    [HideInInspector] public ImprovedAICharacterControl AI;
    [HideInInspector] public ViewCarSeat GetCarControl;
    [HideInInspector] public MyCharScript Character;
    [HideInInspector] public ControllerInvKinem IK;

    /// <summary>
    /// Set by Init so that Awake skips the lookups when another script has already initialised this
    /// object.
    /// </summary>
    private bool isInit;

    private void Awake()
    {
        if(!isInit) Init();
    }

    public void Init()
    {
        TF = transform;
        // Captured once, so the field keeps the old parent if the object is later moved under
        // another transform.
        Parent = TF.parent;
        GO = gameObject;
        // Each lookup searches only this object, and a component that is absent leaves its field
        // null.
        RB = GetComponent<Rigidbody>();
        Anim = GetComponent<Animator>();
        CLD = GetComponent<CapsuleCollider>();
        LifeControl = GetComponent<Healther>();
        WeaponControl = GetComponent<Weapon>();
        DamagerControl = GetComponent<MeleeCombat>();
        MoneyControl = GetComponent<ControllerBabloDrop>();
        MoveControl = GetComponent<ThirdPC>();
        AI = GetComponent<ImprovedAICharacterControl>();
        Character = GetComponent<MyCharScript>();
        GetCarControl = GetComponent<ViewCarSeat>();
        IK = GetComponent<ControllerInvKinem>();

        isInit = true;
    }
}

/*
 * Runs close-range fighting: FightOn(true) shows the fists and starts a search repeated every half
 * second, which keeps the character facing a living target in reach or looks for a new one. A scan
 * that finds nothing clears the target and schedules the end of the fight half a second later, and
 * a fresh FightOn(true) cancels that pending end. Non-player characters switch this component off
 * when they die, which also stops the search.
 */
using UnityEngine;

public class MeleeCombat: MonoBehaviour
{
    private bool fightMode;
    public bool FightMode
    {
        get { return fightMode; }
        set { fightMode = value; }
    }

    public float Radius = 5;
    public float DistanceToTarget = 1.5f;

    private bool isPlayer;
    private CharacterInfo character;
    private Transform targetPos;
    private Rigidbody target;
    private Transform selfTrans;
    private Healther targetHealther;
    private Vector3 temp;
    private RaycastHit hit;
    private Fist[] fists;
    private MeleeCombat damager;
    private BanditCtrl bandit;
    private Policeman policeman;

    private void Awake()
    {
        selfTrans = transform;
        fists = selfTrans.GetComponentsInChildren<Fist>(true);
        isPlayer = CompareTag("Player");
        character = GetComponent<CharacterInfo>();
    }

    private void Start()
    {
        if(!isPlayer) GetComponent<Healther>().OnDeath += DisableDamager;
        SetFists(false);
    }

    public void SetTarget(GameObject enemy)
    {
        target = enemy.GetComponentInParent<Rigidbody>();
        targetPos = enemy.transform;
        targetHealther = target.GetComponentInParent<Healther>();
    }

    private void SelfLookAt()
    {
        Vector3 pos = targetPos.position;
        // Levelling the look point to this object's height turns the character only around the
        // vertical axis.
        pos.y = selfTrans.position.y;
        selfTrans.LookAt(pos);
    }

    private Collider[] cldrs;
    private Collider targetCollider;
    private void SetTarget(Collider enemy)
    {
        targetPos = enemy.transform;
        target = targetPos.GetComponentInParent<Rigidbody>();
        targetHealther = targetPos.GetComponentInParent<Healther>();
    }
    private Healther healther;
    private void CheckSphere()
    {
        // The sphere uses Radius, but a hit is accepted only within DistanceToTarget; squared
        // lengths are compared, so 1.5 becomes 2.25 and a collider 1.2 away (1.44) qualifies.
        cldrs = Physics.OverlapSphere(selfTrans.position, Radius);
        targetCollider = null;
        float dist = DistanceToTarget * DistanceToTarget;
        
        foreach(Collider c in cldrs)
        {
            healther = c.gameObject.GetComponentInParent<Healther>();
            // Nothing matches unless FightMode is already on, and only colliders with a living
            // Healther and the AI or Victim tag count.
            if(FightMode && healther != null && healther.HP > 0)
            {
                if(c.gameObject.CompareTag("AI") || c.gameObject.CompareTag("Victim"))
                {
                    float d = (c.transform.position - selfTrans.position).sqrMagnitude;
                    if(d <= dist)
                    {
                        dist = d;
                        targetCollider = c;
                        targetHealther = healther;
                        // The public overload reads the Rigidbody from this collider's object or its
                        // parents, and takes Healther from that Rigidbody's object or its parents.
                        SetTarget(c.gameObject);
                        SelfLookAt();

                        damager = c.GetComponentInParent<MeleeCombat>();
                        // Only the other fighter's flag is set here; its fists and its own search
                        // are not started.
                        if(damager != null) damager.FightMode = true;
                        // The loop stops at the first collider in reach in the order OverlapSphere
                        // returned them, not at the nearest one.
                        break;
                    }
                }
            }
        }
        if(targetCollider == null)
        {
            ClearTarget();
            FightOn(false);
        }
    }

    private void DetectEnemy()
    {
        if(fightMode == true)
        {
            // A new scan runs when the target is gone, has moved out of reach or has no health
            // left.
            if(target == null || (targetPos.position - selfTrans.position).sqrMagnitude > DistanceToTarget * DistanceToTarget || targetHealther.HP <= 0)
            {
                ClearTarget();
                CheckSphere();
            }
            else
            {
                SelfLookAt();
            }
        }
    }

    public void ClearTarget()
    {
        target = null;
        // targetHealther is left in place; DetectEnemy tests target first, so a cleared target
        // always leads to a rescan.
        targetPos = null;
    }

    public void DisableDamager(GameObject sender)
    {
        enabled = false;
    }

    public void FightOn(bool _state)
    {
        if(_state)
        {
            FightMode = true;
            SetFists(true);
            character.MoveControl.Attake(1);
            CancelInvoke("ActiveFightOff");
            // Invoke and CancelInvoke find methods by their name string, so renaming DetectEnemy
            // or ActiveFightOff needs these strings changed too.
            InvokeRepeating("DetectEnemy", 0, 0.5f);
        }
        else
        {
            CancelInvoke("DetectEnemy");
            Invoke("ActiveFightOff", 0.5f);
        }
    }

    private void ActiveFightOff()
    {
        FightMode = false;
        SetFists(false);
        character.MoveControl.Attake(0);
    }

    private void OnDisable()
    {
        // Invokes outlive a disabled component, so the search stops here and the fists are put
        // away at once instead of after the delay.
        CancelInvoke("DetectEnemy");
        CancelInvoke("ActiveFightOff");
        ActiveFightOff();
    }

    private void SetFists(bool active)
    {
        // Every Fist found under this object in Awake, inactive ones included, is switched
        // together.
        for(int i = 0; i < fists.Length; i++)
        {
            fists[i].Active(active);
        }
    }
}

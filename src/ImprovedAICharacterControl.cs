using System;
using UnityEngine;

/// <summary>
/// Walks its character to a target and tells when it is reached. While enabled it drives the
/// character (WasActive), disabled it leaves it to the player (WasDeactive). Agent is what finds
/// the way; without one this component walks straight and is its own agent.
/// </summary>
[RequireComponent(typeof(CharacterInfo))]
public class ImprovedAICharacterControl : MonoBehaviour
{
    public MovementType TypeMove = MovementType.Walk;
    public Behaviour Agent;
    public float StoppingDistance = 0.5f;
    public event Action WasActive;
    public event Action WasDeactive;
    public event Action WasReachedTarget;

    private CharacterInfo character;
    private Transform target;
    private Vector3 targetPos;
    private bool hasTarget;
    private Transform lookTarget;

    void Awake()
    {
        character = GetComponent<CharacterInfo>();
        if (Agent == null)
            Agent = this;
    }

    void OnEnable()
    {
        if (WasActive != null)
            WasActive();
    }

    void OnDisable()
    {
        if (WasDeactive != null)
            WasDeactive();
    }

    public void Active(bool state)
    {
        enabled = state;
        Agent.enabled = state;
    }

    public void LookAtTarget(Transform target)
    {
        lookTarget = target;
    }

    public void SetTarget(Transform target)
    {
        this.target = target;
        hasTarget = target != null;
    }

    public void SetTarget(Vector3 target)
    {
        this.target = null;
        targetPos = target;
        hasTarget = true;
    }

    void Update()
    {
        ThirdPC move = character.MoveControl;
        Vector3 dir = Vector3.zero;
        move.Info.TypeMove = MovementType.Idle;
        if (hasTarget)
        {
            dir = (target != null ? target.position : targetPos) - character.TF.position;
            dir.y = 0f;
            if (dir.sqrMagnitude <= StoppingDistance * StoppingDistance)
            {
                hasTarget = false;
                dir = Vector3.zero;
                if (WasReachedTarget != null)
                    WasReachedTarget();
            }
            else
                move.Info.TypeMove = TypeMove;
        }
        else if (lookTarget != null)
        {
            // Standing still, the character only turns to what it looks at.
            dir = lookTarget.position - character.TF.position;
            dir.y = 0f;
        }
        move.Info.Direction = dir.normalized;
        move.PrepareToMove();
        move.Move();
    }
}

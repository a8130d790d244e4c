/*
 * Moves a character from its animation: a controller calls PrepareToMove then Move each step,
 * sharing state through MovingCharData Info. PrepareToMove reads the Animator's deltaPosition,
 * sets the Forward parameter from TypeMove and turns CurRotate toward Direction; Move turns the
 * delta into velocity and applies the rotation. Crouching halves CLD's height and center, and
 * fallBackState tracks a fall (0 standing, 1 down, 2 getting up), raising WasFallBack, BeginGetUp
 * and WasGetUp.
 */
using UnityEngine;

public class MovingCharData
{
    public Vector3   Direction,
                     DeltaMove;
    public Vector3   CurPos;
    public Quaternion PrevRotate, CurRotate, FutureRotate;
    public bool      Jump;
    public MovementType TypeMove;
    public float DampAnim;
}

[RequireComponent(typeof(CharacterInfo))]
public class ThirdPC : MonoBehaviour 
{
    const float k_Half = 0.5f;
    const float o_1 = 0.100f;

	/// <summary>
	/// Forward parameter values; ThirdPersonUserControl compares the squared forms with squared
	/// input length, and IdleSqr equals Idle because 0 squared is 0.
	/// </summary>
	public const float Idle  = 0.0f;
	public const float Walk  = 0.5f;
	public const float Run   = 1.0f;

	public const float IdleSqr = Idle;
	public const float WalkSqr = Walk * Walk;
	public const float RunSqr  = Run * Run;

	/// <summary>
	/// Animator layer whose weight drops to 0 while fallen and returns to 1 on standing.
	/// </summary>
	public const int UpLayer = 1;

    private CharacterInfo character;

    private bool m_IsGrounded,
                 b_Jump,
                 b_Crouch,
        b_Move,
                 m_Crouching;

    private int fallBackState;

    private float m_HalfCapsuleHeight,
        capsule_Height,
        moveDirSqr;

    private Vector3 m_HalfCapsuleCenter,
                    capsule_Center;

    public MovingCharData Info = new MovingCharData();
    public float m_TurnSpeed = 5f;

    public bool IsJump
    {
        get { return b_Jump; }
        set { b_Jump = value; }
    }
    public bool IsCrouch
    {
        get { return b_Crouch; }
        set 
        {
			// Ignored while not grounded or when unchanged. Halving both height and center keeps
			// the bottom in place: height 2 and center y 1 become 1 and 0.5, bottom still at 0.
			if (m_IsGrounded && b_Crouch != value) 
			{
                b_Crouch = value;
                character.Anim.SetBool(AnimatorHashes.b_Crouch, value);
                character.CLD.height = value ? m_HalfCapsuleHeight : capsule_Height;
                character.CLD.center = value ? m_HalfCapsuleCenter : capsule_Center;
            }
        }
    }

    private MovementType prevMoveType;
    private float curMoveType;

    public event System.Action WasFallBack;
    public event System.Action BeginGetUp;
    public event System.Action WasGetUp;

    /// <summary>
    /// true moves only from 0 to 1; false moves from 1 or 2 to 2. The return to 0 happens only in
    /// OnStandUpAfterFallBack, reached from OnExitAnimatorState(1), Move or SetDefault.
    /// </summary>
    public void FallBack(bool state)
    {
        if(state && fallBackState != 0)
            return;
        if (!state && fallBackState == 0)
            return;
        if (state)
        {
            fallBackState = 1;
            character.Anim.SetInteger(AnimatorHashes.i_FallBack, fallBackState);
            character.Anim.SetLayerWeight(UpLayer, 0f);
            if(WasFallBack != null)
                WasFallBack();
        }
        else
        {
            fallBackState = 2;
            character.Anim.SetInteger(AnimatorHashes.i_FallBack, fallBackState);
            if (BeginGetUp != null)
                BeginGetUp();
        }
    }

    public void OnExitAnimatorState(int id)
    {
        if(id == 1)
            OnStandUpAfterFallBack();
    }

    public bool IsFallBack
    {
        get { return fallBackState != 0; }
    }

    public void OnStandUpAfterFallBack()
    {
        if (fallBackState == 0)
            return;
        fallBackState = 0; 
        character.Anim.SetInteger(AnimatorHashes.i_FallBack, 0);
        character.Anim.SetLayerWeight(UpLayer, 1f);
        if (WasGetUp != null)
            WasGetUp();
    }

	void Start()
	{
        Init();
	}

    private void Init()
    {
        character = GetComponent<CharacterInfo>();
        if (character.RB == null)
            character.Init();

		// FreezeRotation stops physics from turning the body, since Move writes the rotation
		// itself.
		character.RB.constraints = RigidbodyConstraints.FreezeRotation;

        capsule_Height = character.CLD.height;
        m_HalfCapsuleHeight = capsule_Height * k_Half;
        m_HalfCapsuleCenter = character.CLD.center * k_Half;
        capsule_Center = character.CLD.center;

		m_IsGrounded = true;

        // Root motion is off because PrepareToMove reads deltaPosition and Move applies it as
        // velocity.
        character.Anim.applyRootMotion = false;
    }

    /// <summary>
    /// 0 clears both flags, 1 sets only KickHand, 2 sets only MachineGunMode; other values change
    /// nothing.
    /// </summary>
    public void Attake(int type)
    {
        if (!character.Anim.isActiveAndEnabled)
            return;
        switch (type)
        {
            case 0:
			character.Anim.SetBool(AnimatorHashes.b_KickHand, false);
			character.Anim.SetBool(AnimatorHashes.b_MachineGunMode, false);
                break;
            case 1:
                character.Anim.SetBool(AnimatorHashes.b_KickHand, true);
				character.Anim.SetBool(AnimatorHashes.b_MachineGunMode, false);
                break;
            case 2:
				character.Anim.SetBool(AnimatorHashes.b_KickHand, false);
				character.Anim.SetBool(AnimatorHashes.b_MachineGunMode, true);
                break;
        }
    }

    public void SetDefault()
    {
        Info.Direction.x = 0f;
        Info.Direction.y = 0f;
		Info.Direction.z = 0f;
		m_IsGrounded = true;
        IsCrouch = false;
        Info.Jump = false;
        Info.TypeMove = MovementType.Walk;
        if(fallBackState != 0)
            OnStandUpAfterFallBack();
    }

    public void Move()
    {
        Info.CurPos.x += Info.DeltaMove.x;
        Info.CurPos.z += Info.DeltaMove.z;
        Vector3 tmpVector;
        // The horizontal delta becomes velocity through TimeManager.InverseTimeDeltaTime, e.g.
        // 0.05 times 50 gives 2.5, while the body's current vertical velocity is kept.
        tmpVector.x = Info.DeltaMove.x * TimeManager.InverseTimeDeltaTime;
        tmpVector.y = character.RB.velocity.y; 
        tmpVector.z = Info.DeltaMove.z * TimeManager.InverseTimeDeltaTime;
        character.RB.velocity = tmpVector;
		// While fallen, rotation is left alone, and a FallBack integer the Animator already shows
		// as 0 ends the fall state here.
		if (fallBackState == 0)
			character.TF.rotation = Info.CurRotate;
		else 
		{
			int step = character.Anim.GetInteger (AnimatorHashes.i_FallBack);
			if (step == 0)
				OnStandUpAfterFallBack ();
		}
    }

    public void PrepareToMove()
    {
        Info.DeltaMove = character.Anim.deltaPosition;
        Info.CurPos = character.TF.position;
        Info.PrevRotate = character.TF.rotation;
        // curMoveType is recomputed only when TypeMove changes; anything other than Walk or Run
        // maps to Idle.
        if (prevMoveType != Info.TypeMove)
        {
            prevMoveType = Info.TypeMove;
            if (Info.TypeMove == MovementType.Walk)
                curMoveType = Walk;
            else if (Info.TypeMove == MovementType.Run)
                curMoveType = Run;
            else
                curMoveType = Idle;
        }
        // A positive DampAnim eases Forward toward the target value over that damp time instead of
        // setting it at once.
        if (Info.DampAnim > 0f) 
        {
			character.Anim.SetFloat (AnimatorHashes.f_Forward, curMoveType, Info.DampAnim, TimeManager.TimeDeltaTime);
		} 
		else 
        {
			character.Anim.SetFloat (AnimatorHashes.f_Forward, curMoveType);
        }

        moveDirSqr = Info.Direction.x * Info.Direction.x + Info.Direction.z * Info.Direction.z;
        // Below 0.0001 (length 0.01) facing is kept, which also keeps LookRotation away from a
        // zero vector. Otherwise Lerp covers TimeDeltaTime * m_TurnSpeed of the turn per call:
        // 0.02 * 5 = 0.1.
        if (moveDirSqr > 0.0001f)
        {
			Info.Direction.y = 0;
            Info.FutureRotate = Quaternion.LookRotation(Info.Direction, Vector3.up);
            Info.CurRotate = Quaternion.Lerp(Info.PrevRotate, Info.FutureRotate, TimeManager.TimeDeltaTime * m_TurnSpeed);
        }
        else
            Info.CurRotate = Info.PrevRotate;
    }
}

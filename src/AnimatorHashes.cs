/*
 * Holds Animator parameter IDs, each hashed once by Animator.StringToHash in the static
 * initializer, so callers pass ints to the Animator setters instead of hashing parameter names on
 * every call.
 */
using UnityEngine;

public static class AnimatorHashes 
{
	/// <summary>
	/// Where a hash is shown in use, its prefix matches the setter that takes it: b_ with SetBool,
	/// i_ with SetInteger and f_ with SetFloat.
	/// </summary>
	public static readonly int
		f_Forward = Animator.StringToHash ("Forward"),
		b_Crouch = Animator.StringToHash ("Crouch"),
        b_OnGround = Animator.StringToHash ("OnGround"),
		f_JumpLeg = Animator.StringToHash ("JumpLeg"),
		f_hands_anim,
		b_KickHand = Animator.StringToHash ("KickHand"),
		t_FallGround = Animator.StringToHash ("FallGround"),
		t_GetUp = Animator.StringToHash ("GetUp"),
        b_Jump = Animator.StringToHash("Jump"),
		b_MachineGunMode = Animator.StringToHash ("MachineGunMode"),
		f_ChooseGun = Animator.StringToHash ("ChooseGunNumber"),
        i_FallBack = Animator.StringToHash("FallBack"),
		t_Reload = Animator.StringToHash ("Reload_gun"), 
		t_ChangeGun = Animator.StringToHash ("ChangeGun"),
		i_CurrentGun = Animator.StringToHash ("CurrentGun"),
		t_ReceivePunch = Animator.StringToHash ("ReceivePunch"),
		f_Walking = Animator.StringToHash ("Walking"), 
		t_JumpOut,
		f_Fear,
		f_Idle,
		b_Strafing = Animator.StringToHash ("Strafing"),
		f_Talking = Animator.StringToHash ("Talking"), 
		b_CoverR = Animator.StringToHash ("CoverR"),
		b_CoverL = Animator.StringToHash ("CoverL"),
		b_Fire = Animator.StringToHash ("fire"), 
		f_WeaponChoose = Animator.StringToHash ("WeaponID"),
		b_Reload = Animator.StringToHash ("reload"), 
		b_Center = Animator.StringToHash ("Center");
}

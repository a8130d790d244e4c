/*
 * Translates player input for one character into ThirdPC commands. Init subscribes to the jump and
 * crouch UI events, and SetTarget moves the WasActive and WasDeactive subscriptions to the new
 * character, so input turns off on WasActive and back on at WasDeactive if character.GO is active.
 * ManualControl does nothing while inactive; otherwise it moves the character with the previous
 * call's state, then computes a new camera-relative direction and movement type.
 */
using UnityEngine;
using UnityEngine.Events;              

public class ThirdPersonUserControl
{
    private Vector2 movePos;
    private Vector3 CamForward, CamRight;
    private CharacterInfo character;
    private ThirdPC moveControl;
	private bool isActive;

    public void Init(CharacterInfo _char)
    {
		UserInterfaceCallback.ClickJump += OnClickJump;
		UserInterfaceCallback.ClickCrouch += OnClickCrouch;
        SetTarget(_char);
    }

    public void SetTarget(CharacterInfo _char)
    {
        // The previous character's AI no longer switches player input.
        if (character != null)
        {
            character.AI.WasActive -= OnActiveAI;
            character.AI.WasDeactive -= OnDeactiveAI;
        }
        character = _char;
        moveControl = _char.MoveControl;
        character.AI.WasActive += OnActiveAI;
        character.AI.WasDeactive += OnDeactiveAI;
    }

    public void SetDefault()
    {
        moveControl.IsJump = false;
        moveControl.IsCrouch = false;
        moveControl.Info.TypeMove = MovementType.Idle;
    }

    private void OnActiveAI()
    {
        Active(false);
    }

    private void OnDeactiveAI()
    {
        if (character != null && character.GO.activeSelf)
			Active (true); 
    }

	public void Active(bool state)
    {
		isActive = state;
        moveControl.Info.DampAnim = 0.1f;
    }

	public void OnClickJump()
    {
        moveControl.IsJump = true;
        // Jumping cancels crouch, though the IsCrouch setter ignores changes while not grounded.
        moveControl.IsCrouch = false;
    }

	public void OnClickCrouch()
    {
        moveControl.IsCrouch = !moveControl.IsCrouch;
    }

    public void ManualControl(Vector2 move, Quaternion rot)
    {
		if (!isActive)
			return;
                      
        // Move runs before Direction and TypeMove are updated below, so this input takes effect on
        // the next call.
        moveControl.PrepareToMove();
        moveControl.Move();

        movePos.x = move.x;
        movePos.y = move.y;

        CamForward = rot * Vector3.forward;
        CamRight = rot * Vector3.right;
        // Projects the stick onto the camera's axes: with an unrotated camera, move (0, 1) gives
        // Direction (0, 0, 1).
        moveControl.Info.Direction.x = CamForward.x * movePos.y + CamRight.x * movePos.x;
		moveControl.Info.Direction.z = CamForward.z * movePos.y + CamRight.z * movePos.x;
        float dirSqr = moveControl.Info.Direction.x * moveControl.Info.Direction.x + moveControl.Info.Direction.z * moveControl.Info.Direction.z;
        // A squared length up to 0.25 walks and anything above runs: move (0.3, 0.3) gives 0.18,
        // Walk; (0.6, 0) gives 0.36, Run.
        if (dirSqr > 0f && dirSqr <= ThirdPC.WalkSqr)
        {
            moveControl.Info.TypeMove = MovementType.Walk;
        }
        else if (dirSqr > ThirdPC.WalkSqr)
        {
            moveControl.Info.TypeMove = MovementType.Run;
        }
        else
        {
            moveControl.Info.TypeMove = MovementType.Idle;
        }
    }
}

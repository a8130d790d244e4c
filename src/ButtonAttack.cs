/*
 * Switches the attack button between hand and shoot sprites, keeping the current choice in
 * innerState.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAttack : MonoBehaviour
{
	private enum State
	{
		None,
		Hands,
		Shoot
	}

	public UIPointerDownUpElements Button;
	public Sprite HandsOn;
	public Sprite HandsOff;
	public Sprite ShootOn;
	public Sprite ShootOff;
	private State innerState;

	public void SetHands ()
	{
		// innerState starts as None, so the first call to either setter always applies its
		// sprites; repeated calls for the same state do nothing.
		if (innerState == State.Hands) {
			return;
		}
		innerState = State.Hands;
		Button.SetSprites (0, HandsOff, HandsOn);
	}

	public void SetShoot ()
	{
		if (innerState == State.Shoot) {
			return;
		}
		innerState = State.Shoot;
		Button.SetSprites (0, ShootOff, ShootOn);
	}
}

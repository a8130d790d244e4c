/*
 * Static relay between UI buttons and gameplay. Each OnClick method raises its event only when
 * something is subscribed.
 */
using UnityEngine;
using UnityEngine.Events;

public class UserInterfaceCallback : MonoBehaviour
{
	public static event UnityAction ClickJump;
	public static event UnityAction ClickAttack;
	public static event UnityAction ClickCrouch;
	public static event UnityAction ClickAim;
	public static event UnityAction ChooseGun;
	public static event UnityAction ClickButtonCar;

	public static void OnClickJump()
	{
		if (ClickJump != null)
			ClickJump();
	}

	public static void OnClickCrouch()
	{
		if (ClickCrouch != null)
			ClickCrouch();
	}

	public static void OnClickAim()
	{
		if (ClickAim != null)
			ClickAim();
	}
		

	public static void OnClickButtonCar()
	{
		if (ClickButtonCar != null)
			ClickButtonCar();
	}

	/// <summary>
	/// Static events outlive this object, so destroying it clears all six and drops every
	/// subscriber.
	/// </summary>
	void OnDestroy()
	{
		ClickButtonCar = null;
		ChooseGun = null;
		ClickAim = null;
		ClickCrouch = null;
		ClickAttack = null;
		ClickJump = null;
	}
}

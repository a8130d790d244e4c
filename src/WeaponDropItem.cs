/*
 * A weapon pickup that gives its ammo and disappears when taken; it also inherits the burn-out
 * timer.
 */
using UnityEngine;

public class WeaponDropItem : GetOutObject
{
	public WeaponsKinds TypeWeapon;
	public int ammo;

	protected override bool ConditionsTakeDropObject (GameObject sender)
	{
		// Narrows the base check to the player or the player's car.
		return TriggerZone.ConditionsEnterPlayerOrPlayerCar (sender);
	}

	protected override void EnterToTrigger (GameObject sender)
	{
		// Stops the burn-out timer first, so it cannot fire on the pickup after it is taken.
		Fire (false);
		if (ammo > 0) {
			PlayerController.I.ControlWeapon.AddWeaponAmmo (TypeWeapon, ammo);
		}
		Destroy (gameObject);
	}
}

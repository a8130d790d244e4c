/*
 * Spawns pickups by snapping the caller's position onto the terrain, instantiating a prefab looked
 * up by key, then setting a random 15 to 20 second lifetime and contents before calling
 * Fire(true).
 */
using UnityEngine;

public class PullOutObjects
{
	public static void DropRangeWeapon(WeaponsKinds type, int ammo, ref Vector3 pos){
		// Because pos is passed by ref, the caller's vector is also moved to 0.5 above the raycast
		// height.
		pos.y = ControllerTerrain.GetHeightByRaycast(ref pos) + 0.5f;

		WeaponDropItem weap = (Object.Instantiate(GlobalPrefabInfo.Get("PistolCash"), pos, Quaternion.identity) as GameObject).GetComponent<WeaponDropItem>();
		if(weap != null){
			weap.LifeTime = Random.Range (15f, 20f);
			weap.TypeWeapon = type;
			// A negative ammo keeps the prefab's own value, so -1 leaves it unchanged while 30
			// sets 30.
			weap.ammo = ammo < 0 ? weap.ammo : ammo;
			weap.Fire(true);
		}
	}

	public static void DropBablo(int count, ref Vector3 pos){
		pos.y = ControllerTerrain.GetHeightByRaycast(ref pos) + 0.5f;
		
		BabloDropItem weap = (Object.Instantiate(GlobalPrefabInfo.Get("Money"), pos, Quaternion.identity) as GameObject).GetComponent<BabloDropItem>();
		if(weap != null){
			weap.LifeTime = Random.Range (15f, 20f);
			weap.CountMoney = count < 0 ? weap.CountMoney : count;
			weap.Fire(true);
		}
	}
}

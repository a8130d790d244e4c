/*
 * Static helpers that spawn car visual effects through the base class's AddGO. Fire and smoke
 * overwrite the prefab name in the parameters, while wheel effects keep the name the caller set.
 */
using UnityEngine;
namespace CARS.VisualEffects{
	public class CarVisualEffectController : VisualEffectController {
		public const string fire = "CarEngineFire";
		public const string smoke = "CarEngineSmoke";

		public const string wheelSlipAsphalt = "wheelSlipAsphalt";
		public const string wheelSlipSand = "wheelSlipSand";

		public static GameObject AddWheelEffect(DefaultParameters dp) {
			return AddGO(dp);
		}

		public static GameObject AddFire(DefaultParameters dp, bool useDmg = false) {
			// The parameters object is changed in place, so after this call the caller's dp names
			// the fire prefab.
			dp.namePrefab = fire;
			return AddGO(dp);
		}

		public static GameObject AddSmoke(DefaultParameters dp) {
			dp.namePrefab = smoke;
			return AddGO(dp);
		}
	}
}

/*
 * Switches the game into a hallway cover-shooting mission and back again. StartMission gives the
 * first available mission to the cover system and disables the joystick, police, bandits, traffic
 * and walkers. It also grants unlimited rifle and pistol ammo. When the mission raises its
 * complete event, SetDefaultMode re-enables those systems and restores normal shooting. Start
 * caches the singletons that both paths use, so StartMission must not run before Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class TestHallwayController : MonoBehaviour {

	public HallwayMission[] Missions;
	public TriggerZone StartMissionTrigger;
	[Header("Controllers:")]
	public BestSystemCover newCoverSystem;
	public MainCharacterHallwayController mainCharacterCtrl;
	public static TestHallwayController I;
	Weapon PlayerWeapon;
	PlayerCrosshair Crosshair;
	JoyMobile Joystick;
	PoliceController PoliceCtrl;
	BandsController BanditsCtrl;
	void Awake () {
		I = this;
	}

	void Start () {
		PlayerWeapon = Player.Info.WeaponControl;
		Crosshair = PlayerCrosshair.Instance;
		Joystick = JoyMobile.I;
		PoliceCtrl = PoliceController.Instance;
		BanditsCtrl = BandsController.Instance;
	}

	/// <summary>
	/// Defers StartMission to the end of the current frame.
	/// </summary>
	IEnumerator StartNow () {
		yield return new WaitForEndOfFrame();
		StartMission();
	}

	public void StartMission () {
		// Only the first mission is considered, and only while it is AVAILABLE; otherwise the call
		// does nothing.
		if(Missions.Length > 0 && Missions[0] != null && Missions[0].MissionState == HallwayMissionState.AVAILABLE) {
			newCoverSystem.CurrentMission = Missions[0];
			if(Joystick) {
				Joystick.enabled = false;
			}
			PlayerController.I.ControlWeapon.ChooseWeapon(WeaponsSubTypes.RIFLES);
			PlayerController.I.ControlWeapon.SetUnlimitedAmmo(WeaponsSubTypes.PISTOLS, true);
			PlayerController.I.ControlWeapon.SetUnlimitedAmmo(WeaponsSubTypes.RIFLES, true);
			newCoverSystem.playerHallwayControl = mainCharacterCtrl;
			Player.Info.AI.TypeMove = MovementType.Run;
			// Removing before adding keeps a single SetDefaultMode subscription when StartMission
			// runs again after a restart.
			newCoverSystem.CurrentMission.MissionCompleteEvent -= SetDefaultMode;
			newCoverSystem.CurrentMission.MissionCompleteEvent += SetDefaultMode;
			PlayerWeapon.ShootingMode = WeaponMode.HALLWAY;
			PoliceCtrl.CanAddStars = false;
			PoliceCtrl.SetStarsToZero();
			PoliceCtrl.enabled = false;
			BanditsCtrl.enabled = false;
			if(TSTrafficSpawner.I != null) {
				TSTrafficSpawner.I.ActiveAllCars(false, true);
			}
			if(WalkerMetaController.I != null) {
				WalkerMetaController.I.DespawnAll();
				WalkerMetaController.I.IsSpawningOnDistance = false;
			}
			newCoverSystem.ActivateMobsAndLines();
		}
	}

	/// <summary>
	/// Resetting the state to AVAILABLE lets StartMission's guard pass again after the player dies.
	/// </summary>
	public void RestartMissionWhenPlayerDeath () {
		if(newCoverSystem.CurrentMission) {
			newCoverSystem.CurrentMission.MissionState = HallwayMissionState.AVAILABLE;
		}
		StartMission();
	}

	private void SetDefaultMode () {
		if(Joystick) {
			Joystick.enabled = true;
		}
		if(Crosshair) {
			// Sets both the current and previous camera state so the camera does not fall back to
			// the hallway view.
			Crosshair.Cam.CurrentState = Crosshair.Cam.PrevState = CameraState.PC;
		}
		if(newCoverSystem.CurrentMission) {
			// Unsubscribing means a later completion event does not rerun this cleanup.
			newCoverSystem.CurrentMission.MissionCompleteEvent -= SetDefaultMode;
		}
		PlayerWeapon.ShootingMode = WeaponMode.CUSTOM;
		PoliceCtrl.enabled = true;
		BanditsCtrl.enabled = true;
		newCoverSystem.DisableMobs();
		PlayerController.I.ControlWeapon.ChooseWeapon(WeaponsSubTypes.RIFLES);
		PlayerController.I.ControlWeapon.SetUnlimitedAmmo(WeaponsSubTypes.PISTOLS, false);
		PlayerController.I.ControlWeapon.SetUnlimitedAmmo(WeaponsSubTypes.RIFLES, false);
	}
}

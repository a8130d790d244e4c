/*
 * Runs a mission step in which Z must ride in the player's vehicle to TZCar and then walk to
 * TZCutscene. After TaskStart, a coroutine shows a prompt and an arrow toward Z and seats Z in the
 * player's current vehicle once it is close. When Z boards, On_Z_EnterToCar stops that coroutine
 * and arms TZCar; while Z is aboard, the player's own entry and exit events swap the prompt and
 * arrow between the car and TZCar. Entering TZCar drops Z off and arms TZCutscene, which completes
 * the task; destruction of Z's vehicle fails the mission. SetToDefault undoes every subscription
 * and marker, so init, restart and release begin from the same clean state.
 */
using UnityEngine;
using System.Collections;

public class Mission2_part1 : MonoBehaviour, ITask<Mission2Main> {

	#region Field
	public TriggerZone TZCar;
	public TriggerZone TZCutscene;
	public CharacterInfo Z;
	private Mission2Main manager;
	private VehicleInfo curVeh;

	/// <summary>
	/// Handle to the polling coroutine, kept so SetToDefault can stop it on restart or release.
	/// </summary>
	private Coroutine SeatZ;
	
	private int stateTask;
	/// <summary>
	/// Vehicle Z boarded, kept so its death handler can be removed even after Z has left it.
	/// </summary>
	private VehicleInfo ZVEH;

	/// <summary>
	/// One-element arrays because ManualShow takes an array of lines; filled in InitMission by
	/// language.
	/// </summary>
	private string[] str = new string[1];
	private string[] strZ = new string[1];
	#endregion

	#region Destroy
	public void TaskRelease()
	{
		SetToDefault();

		if(Z != null) Destroy(Z.GO);
		Destroy(gameObject);
	}
	#endregion

	#region TaskOverride
	public void TaskBreak()
	{
	}

	public int GetState()
	{
		return stateTask;
	}

	public void TaskStart(Mission2Main task)
	{
		manager = task;
		InitMission();
		StartMission();
	}

	#endregion

	#region MissionMethods
	/// <summary>
	/// Removing a handler that was never attached does nothing, so this can run at any stage of the
	/// mission. It touches manager, so it needs TaskStart to have set it first.
	/// </summary>
	private void SetToDefault()
	{
		Player.Info.GetCarControl.InVehicle -=OnEnterCarWhen_Z_InCar;
		Player.Info.GetCarControl.OutVehicle-= OnExitCarWhen_Z_InCar;

		UIControllerDialog.I.Hide();
		CheckPointArrow.Instance.Clear();

		// OnEnterTZCutscene deactivates this object, and Unity cannot start a coroutine on an
		// inactive object, so it must be active again before StartMission.
		if (!gameObject.activeSelf) gameObject.SetActive(true);
		TZCar.Active(false);
		TZCutscene.Active(false);
		TZCar.Enter -= OnEnterTZCar;
		TZCutscene.Enter -= OnEnterTZCutscene;

		if (SeatZ != null) StopCoroutine(SeatZ);

		if(Z != null)
		{
			Z.GetCarControl.GetOutOfVehicle();
			Z.GO.SetActive(false);
			Z.TF.SetParent(manager.transform);
			Z.GetCarControl.InVehicle -= On_Z_EnterToCar;
		}
		if (ZVEH != null)
			ZVEH.LifeControlVehicle.OnDeath -= OnDeathZ;
	}

	private void InitMission()
	{
		SetToDefault();

		str[0] = GLOBAL_STATIC_INFO.RUL?"Вернись в тачку":"Return to a car";
		strZ[0] = GLOBAL_STATIC_INFO.RUL ? "Подбери Зэда" : "Pick up Zed";

		manager.Global.Z = Z;

		// Z cannot die, so failure can only come from the death of Z's vehicle through OnDeathZ.
		Z.LifeControl.Immortal= true;
	}

	public void RestartMission()
	{
		SetToDefault();
		Player.CurrentObjectPlayerControl.position = manager.TZBeginMission.TF.position;
		StartMission();
	}

	private void StartMission()
	{
		Z.GO.SetActive(true);
		Z.GetCarControl.InVehicle += On_Z_EnterToCar;
		SeatZ = StartCoroutine(ContinueSeatInCar());
	}

	/// <summary>
	/// Every 2 seconds, checks whether Z is near the player's vehicle by squared distance, which
	/// avoids a square root. Example: with SquareDistanceToBrake 25, Z boards when within 5 units.
	/// If the player is on foot, any boarding in progress is cancelled.
	/// </summary>
	private IEnumerator ContinueSeatInCar()
	{
		CheckPointArrow.Instance.AddTarget(Z.TF);
		while (true)
		{
			if(!UIControllerDialog.I.IsDialogShow) UIControllerDialog.I.ManualShow(strZ, false, 1e+08f);
			yield return new WaitForSeconds(2f);
			curVeh = Player.Info.GetCarControl.GetCurrentVehicle();

			bool isCar = curVeh != null;

			if (isCar && (Z.TF.position - curVeh.TF.position).sqrMagnitude < Z.GetCarControl.SquareDistanceToBrake)
			{
				Z.GetCarControl.SeatInVehicle(curVeh);
			}
			else if (!isCar)
			{	
				Z.GetCarControl.StopSeatInVehicle();
			}

		}
	}

	/// <summary>
	/// Unsubscribes itself, so this handover runs once per start. StopAllCoroutines ends
	/// ContinueSeatInCar.
	/// </summary>
	private void On_Z_EnterToCar(VehicleInfo veh)
	{
		Player.Info.GetCarControl.InVehicle += OnEnterCarWhen_Z_InCar;
		Player.Info.GetCarControl.OutVehicle+= OnExitCarWhen_Z_InCar;
		
		UIControllerDialog.I.Hide();
		CheckPointArrow.Instance.Remove(Z.TF);

		veh.DetailsVehicle.BlockEnterToGarage = true;

		Z.GetCarControl.InVehicle -= On_Z_EnterToCar;
		
		TZCar.Active(true);
		TZCar.Enter+= OnEnterTZCar;
		StopAllCoroutines();

		// Removing before adding leaves exactly one death handler on this vehicle.
		veh.LifeControlVehicle.OnDeath -= OnDeathZ;
		veh.LifeControlVehicle.OnDeath += OnDeathZ;
		ZVEH = veh;

		CheckPointArrow.Instance.AddTarget(TZCar.TF);
	}

	/// <summary>
	/// Restores the guidance to TZCar only when the player re-enters the vehicle that Z is sitting
	/// in.
	/// </summary>
	private void OnEnterCarWhen_Z_InCar(VehicleInfo veh)
	{
		if (Z.GetCarControl.GetCurrentVehicle() == veh)
		{
			UIControllerDialog.I.Hide();
			CheckPointArrow.Instance.Remove(curVeh.TF);
			CheckPointArrow.Instance.AddTarget(TZCar.TF);
			TZCar.Active(true);
		}
	}

	/// <summary>
	/// Disarms TZCar so the player cannot finish on foot, and points the arrow back at the car.
	/// </summary>
	private void OnExitCarWhen_Z_InCar(VehicleInfo veh)
	{
		UIControllerDialog.I.ManualShow(str, false, 1e+08f);
		CheckPointArrow.Instance.Remove(TZCar.TF);
		CheckPointArrow.Instance.AddTarget(curVeh.TF);
		TZCar.Active(false);
	}

	/// <summary>
	/// Drops its own subscription first so repeated death events do not raise the fail dialog
	/// again. Both dialog callbacks fail the mission; the first also shows an ad.
	/// </summary>
	private void OnDeathZ(GameObject sender)
	{
		if (ZVEH != null) 
			ZVEH.LifeControlVehicle.OnDeath -= OnDeathZ;

		CheckPointArrow.Instance.Clear();

		MiniKostilMissionController.I.MissionUI.Failed.Set(GLOBAL_STATIC_INFO.RUL ? "Зэд погиб" : "Z died");
		UserDialogMessage.ControllerUserDialogMessage.I.OnMissionFail(() => 
			{ FailMission();
				GenAdvert.I.ShowAnyAD(true, 1);
			},
			FailMission);
	}

	private void OnEnterTZCar()
	{
		// Reads Z's vehicle before GetOutOfVehicle below, while Z is still inside it.
		Z.GetCarControl.GetCurrentVehicle().LifeControlVehicle.OnDeath -= OnDeathZ;
		Player.Info.GetCarControl.InVehicle -=OnEnterCarWhen_Z_InCar;
		Player.Info.GetCarControl.OutVehicle-= OnExitCarWhen_Z_InCar;
		CheckPointArrow.Instance.Remove(TZCar.TF);

		VehicleInfo veh = Player.Info.GetCarControl.GetCurrentVehicle ();
		veh.DetailsVehicle.BlockEnterToGarage = false;
		// Zeroing the velocity holds the car in the zone while Z climbs out.
		veh.RB.velocity = Vector3.zero;

		Z.GetCarControl.GetOutOfVehicle();
		Z.AI.SetTarget(TZCutscene.TF.position);

		TZCar.Enter-= OnEnterTZCar;
		TZCutscene.Enter+= OnEnterTZCutscene;
		TZCar.Active(false);
		TZCutscene.Active(true);
		CheckPointArrow.Instance.AddTarget(TZCutscene.TF);
	}

	private void OnEnterTZCutscene()
	{
		CheckPointArrow.Instance.Remove(TZCutscene.TF);
		TZCutscene.Enter-= OnEnterTZCutscene;
		TZCutscene.Active(false);
		// Deactivated before reporting completion; SetToDefault reactivates it if the part runs
		// again.
		gameObject.SetActive(false);
		UserAnalytics.PushMessageSent ("CHECKPOINTS:{ Mission_2_Part_1 - Complete } ");
		manager.TaskComplete(0);
	}

	/// <summary>
	/// A dead player is respawned and reset before the manager is told of the failure.
	/// </summary>
	void FailMission()
	{
		if (!Player.Info.LifeControl.isLived)
		{
			WalkLifeController.I.OnRespawnPlayer();
			Player.Info.Character.SetDefault(true);
		}
		CheckPointArrow.Instance.Clear();
		manager.MissionFail();
	}

	#endregion

}

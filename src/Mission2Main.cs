/*
 * Runs a three-stage mission: entering the start zone in the player's own car starts part 1, and
 * each part reports back through TaskComplete, which starts the next part or, after the third,
 * pays out and ends the mission. indCurPart records the active stage so that a respawn or a
 * MissionFail call restarts that same part. Player death only shows a failure message, and the
 * respawn callbacks set in InitMission do the restart.
 */
using UnityEngine;
using ZaltaVia;

public class Mission2Main : MonoBehaviour {
	public Mission2_part1 Part1;
	public Mission2_part2 Part2;
	public Mission2_part3 Part3;
	public TriggerZone TZBeginMission;
	private string[] str;
	/// <summary>
	/// Holds the active stage, 1 to 3. It stays 0 until the start zone is accepted, so a restart
	/// before then does nothing.
	/// </summary>
	private int indCurPart;
	private MissionInfo info;
	private int curIDPart;
	public GlobalData Global;
	public class GlobalData{
		public CharacterInfo Z;
		public CharacterInfo Tommy;
		public CarInfo CarTommy;
	}
	void Start () {
	}
	public void StartMission(){
		InitMission();
	}
	public void InitMission() {
		Global = new GlobalData();
		// Shown when the zone is entered on foot or in a car that is not the user's.
		str = new string[1]{GLOBAL_STATIC_INFO.RUL?"Нужна тачка":"Need a car"};
		TZBeginMission.Active(true);
			CheckPointArrow.Instance.AddTarget(TZBeginMission.TF);
		TZBeginMission.Enter += On_TZBeginMission;
		GlobalEventInGame.PlayerIsDeath += OnDeathPlayer;
		WalkLifeController.I.SetManualRespawnActions(null, OnRespawnPlayer, OnRespawnPlayer);
	}
	void On_TZBeginMission(){
		if (PlayerController.I.CarControl.IsUserCar(Player.CurrentObjectPlayerControl.GetComponent<CarInfo>())) {
			CheckPointArrow.Instance.Clear();
			// Unsubscribing here keeps later zone entries from starting part 1 again.
			TZBeginMission.Enter-= On_TZBeginMission;
			TZBeginMission.Active(false);
			indCurPart = 1;
			Part1.TaskStart(this);
		} else {
			UIControllerDialog.I.ManualShow(str,false,5);
		}
	}
	/// <summary>
	/// Ids are one below the stage number. Id 0 from part 1 starts part 2, and id 2 from part 3
	/// ends the mission. Other ids are ignored.
	/// </summary>
	public void TaskComplete(int id){
		switch (id) {
			case 0:
			indCurPart = 2;
			Part2.TaskStart(this);
			break;
			case 1:
			indCurPart = 3;
			Part3.TaskStart(this);
			break;
			case 2:
			MissionComplete();
			break;
		}
	}
	void OnDeathPlayer(){
		CheckPointArrow.Instance.Clear();
		MiniKostilMissionController.I.MissionUI.Failed.Set(GLOBAL_STATIC_INFO.RUL?"Джейк погиб":"Jake died");
	}
	void OnRestartMission(){
		switch (indCurPart) {
			case 1:
			Part1.RestartMission();
			break;
			case 2:
			Part2.RestartMission();
			break;
			case 3:
			Part3.RestartMission();
			break;
		}
	}
	void OnRespawnPlayer(){
		ControllerScreenBlack.Instance.Show(1, ()=>{
			WalkLifeController.I.RespawnAction();
			OnRestartMission();
			ControllerScreenBlack.Instance.Hide(1);
		});
	}
	public void MissionFail(){
		switch (indCurPart) {
			case 1:
			Part1.RestartMission();
			break;
			case 2:
			Part2.RestartMission();
			break;
			case 3:
			Part3.RestartMission();
			break;
		}
	}
	void MissionComplete(){
		// Clears the death handler and respawn callbacks set in InitMission before this object is
		// destroyed.
		GlobalEventInGame.PlayerIsDeath -= OnDeathPlayer;
		WalkLifeController.I.SetManualRespawnActions(null, null, null);
		Part1.TaskRelease();
		Part2.TaskRelease();
		Part3.TaskRelease();
		PlayerController.I.ControlMoney.Money+=50000;
		PlayerController.I.ControlWeapon.AddWeaponAllAmmo(300);
		MiniKostilMissionController.I.MissionUI.Completed.Set(50000,300);
		MiniKostilMissionController.I.COMPLETE_MISSION(2);
		Destroy(gameObject);
	}
}

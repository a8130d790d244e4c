/*
 * Gets a predicate from ConditionsController for a ConditionType. When the predicate passes, it
 * builds a Caller with a two-line dialog and passes it to ConditionsController.Action. Setting
 * CondType stores the type, fetches the predicate and wires the check, and Start applies the
 * Inspector value that way. MONEY listens to money changes and stops after the first pass;
 * GUN_AVAILABLE checks once at setup. The Check methods test other conditions with the test fields
 * and queue callers named after the result.
 */
using UnityEngine;

public class TestConditions : MonoBehaviour {

	[Header ("Test parameters:")]
	public int GunAvailableTest;
	public int MissionsNumberTest;

	private System.Predicate<int> Conditions;
	private ConditionType conditionType;

	public ConditionType CondType
	{
		get
		{
			return conditionType;
		}
		set
		{
			conditionType = value;
			// Fetched before SetCondition, which calls it.
			Conditions = ConditionsController.Instance.GetCondition (value);

			SetCondition ();
		}
	}

	void Start () {
		ChangeCondition ();
	}

	void ChangeCondition() {
		CondType = conditionType;
	}

	void SetCondition () {
		// True picks the Russian lines, false the English ones.
		bool lang = GLOBAL_STATIC_INFO.RUL;

		switch (conditionType)
		{
		case ConditionType.MONEY:
			PlayerController.I.ControlMoney.Change += CheckMoney;
			break;

		case ConditionType.GUN_AVAILABLE:
			if (Conditions (0)) {
				Caller newCaller = new Caller ("Y");

				newCaller.dialogText = new string[] { (lang ? "У вас есть пистолет" : "You has a pistol"),
													  (lang ? "Используйте его в миссиях" : "Use in missions")
				};
				ConditionsController.Instance.Action (newCaller);
			}
			break;
		}
	}

	void CheckMoney (int money) {
		// The predicate gets 1000. Unsubscribing comes before Action, so this caller is built only
		// once.
		if (Conditions (1000)) {
			PlayerController.I.ControlMoney.Change -= CheckMoney;

			Caller newCaller = new Caller ("X");
			bool lang = GLOBAL_STATIC_INFO.RUL;

			newCaller.dialogText = new string[] { (lang ? "У вас есть 1000!" : "You has one thousand!"),
												  (lang ? "Можете их потратить на патроны и оружие!" : "You can buy weapon's and ammo's!")
			};
			ConditionsController.Instance.Action (newCaller);
		}
	}
		
	void AddCallerToList(string name) {		
		Caller newCaller = new Caller (name);
		// One empty dialog line; the caller's name carries the test result.
		newCaller.dialogText = new string[] {  string.Empty };
		ConditionsController.Instance.Action (newCaller);
	}

	void CheckGunAvailableTest () {
		Conditions = ConditionsController.Instance.GetCondition (ConditionType.GUN_AVAILABLE);

		if (Conditions (GunAvailableTest)) {
			AddCallerToList ("Gun N" + GunAvailableTest + " -> OK!");
		}
	}
		
	void CheckGunAndAmmoAvailableTest () {
		Conditions = ConditionsController.Instance.GetCondition (ConditionType.HAS_GUN_AND_AMMO);

		if (Conditions (GunAvailableTest)) {
			AddCallerToList ("Gun & ammo N" + GunAvailableTest + " -> OK!");
		}
	}

	void CheckMissionsCompleteTest () {
		Conditions = ConditionsController.Instance.GetCondition (ConditionType.CURRENT_NUMBER_MISSION_COMPLETE);

		if (Conditions (MissionsNumberTest)) {
			AddCallerToList ("Missions N" + MissionsNumberTest + " -> OK!");
		}
	}

	void CheckNumberOfMissionsTest () {
		Conditions = ConditionsController.Instance.GetCondition (ConditionType.CURRENT_NUMBER_MISSION_COMPLETE);

		if (Conditions (MissionsNumberTest)) {
			AddCallerToList ("Missions N" + MissionsNumberTest + " -> OK!");
		}
	}
}

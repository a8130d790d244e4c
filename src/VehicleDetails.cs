/*
 * Base for vehicle components that list the passengers currently inside. Subclasses supply colour
 * and entrance logic.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class VehicleDetails : MonoBehaviour {
	public bool BlockSeat;
	public bool BlockHowTarget;
	public bool BlockEnterToGarage;

	[System.NonSerialized] [HideInInspector] public Vector3 SizeVeh;
	[HideInInspector] public Material ModelMaterial;
	/// <summary>
	/// Not created in this class; it must be assigned before any passenger method runs.
	/// </summary>
	protected List<GameObject> Passengers;

	protected VehicleInfo thisVehInfo;

	abstract public void SetColor (Color color) ;
	abstract public Transform GetEntrance (Transform targ) ;
	abstract public bool TryGetEntrance (Transform targ, out Transform outEnter) ;
	abstract public bool ExitPass (GameObject passenger, bool force = false);

	/// <summary>
	/// Rejects duplicates, then parents the passenger under the vehicle while keeping world
	/// position, and hides it.
	/// </summary>
	virtual public bool AddPassenger (GameObject pass) {
		int ind = Passengers.IndexOf(pass, 0, Passengers.Count);
		if (ind != -1) return false;

		Passengers.Add(pass);
		pass.transform.SetParent (thisVehInfo.TF, true);
		pass.SetActive (false);
		return true;
	}

	public bool RemovePassenger (GameObject pass, Vector3 pos) {
		int ind = Passengers.IndexOf(pass, 0, Passengers.Count);
		if (ind != -1) {
			Passengers.RemoveAt(ind);
			LogicRemovePassenger(pass, pos);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Passengers with no CharacterInfo or no car control are unparented and reactivated; otherwise
	/// the character's TF is moved without reparenting. Either way the position's height snaps to
	/// the vehicle's and rotation resets.
	/// </summary>
	private void LogicRemovePassenger (GameObject pass, Vector3 pos)
	{
		Transform objTrans;
		CharacterInfo _ci = pass.GetComponent<CharacterInfo>();
		if (_ci == null ||_ci.GetCarControl == null) {
			objTrans = pass.transform;
			objTrans.SetParent (null, true);
			if (!pass.activeSelf) pass.SetActive (true);
		} else
			objTrans = _ci.TF;

		pos.y = thisVehInfo.TF.position.y;
		objTrans.position = pos;
		objTrans.rotation = TransEx.RotZero;
	}

	public bool IsPassenger (GameObject passenger) {
		int ind = Passengers.IndexOf(passenger, 0, Passengers.Count);
		return ind!= -1;
	}

	public bool IsAnyPassenger () {
		return Passengers.Count > 0;
	}
}

/*
 * Car-specific vehicle data: colour, doors, seats, passengers and police chase signals. Awake
 * caches the CarInfo, measures the car in its own frame and hooks the car's death to kill its
 * passengers. GetEntrance picks a door for someone getting in, and the exit methods pick a door,
 * cast a short ray outward and place the passenger beside the car. A police car raises
 * OnChangeChasePlayer each frame while the player has at least one star.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class CarDetails : VehicleDetails
{

	public int ID;
	public MeshRenderer ModelRenderer = null;
	public Transform RootDoors;
	public Transform[] Doors;
	/// <summary>
	/// Police drives the chase in Update and OnDisable; isCopCar is a separate flag whose setter
	/// stops the chase when cleared.
	/// </summary>
	public bool Police;
	bool policeCar;
	public bool isCopCar {
		get { return policeCar; }
		set
		{ policeCar = value;
			if(!policeCar)
				StopChase();
		}
	}


	public int carType;
	public int carSkin = 0;
  
	public int Seats = 4;
	#region Events
	public event Action<bool> OnChangeChasePlayer;
	#endregion
	bool InitColor = false;
	#region Methods
	/// <summary>
	/// Measures the colliders in the car's local frame by moving it to the origin with zero
	/// rotation, merging the collider bounds, then restoring the transform.
	/// </summary>
	Bounds CarSize(Transform carT)
	{
		Quaternion oldRot = carT.rotation;
		Vector3 oldPos = carT.position;
		carT.rotation = TransEx.RotZero;
		carT.position = TransEx.V3Zero;
		// The starting bounds have zero size at the origin, so the result always contains the
		// car's pivot.
		Bounds size = new Bounds (TransEx.V3Zero, TransEx.V3Zero);
		Collider[] cols = carT.GetComponentsInChildren<Collider> ();
		int len = cols.Length - 1;
		for (int i = len; i >= 0; i--) {
			size.Encapsulate (cols [i].bounds);
		}
		carT.rotation = oldRot;
		carT.position = oldPos;
		return size;
	}
    /// <summary>
    /// Shared by every car and filled once, in Russian or English depending on
    /// GLOBAL_STATIC_INFO.RUL.
    /// </summary>
    private static string[] message;
    public void ChangeRandomColor()
    {
        Color color;
        if (StaticCarData.GetRandomColorCarByID(ID, out color))
        {
            ModelRenderer.material.color = color;
        }
        
        InitColor = true;
    }

    public override void SetColor(Color color)
    {
        if (StaticCarData.IsColorByID(ID))
        {
            ModelRenderer.material.color = color;
        }
        InitColor = true;
    }

    void Awake()
    {
        if (message == null || message.Length == 0){

            message = new string[] { GLOBAL_STATIC_INFO.RUL ? "Дверь заблокирована" : "The door is locked" };
        }
		thisVehInfo = GetComponent<CarInfo>();
		Passengers = new List<GameObject> ();
		ModelMaterial = ModelRenderer.material;
		// Only the size is kept; SizeVeh.x is the car's width and sets how far GetExit pushes
		// passengers out.
		SizeVeh = CarSize(thisVehInfo.TF).size;
		thisVehInfo.LifeControlVehicle.OnDeath += IfDeath;
	}

	void KillAllPassengers()
	{
		int door = 0;
		// The loop ends only when every branch takes Passengers[0] out of the list, either by exit
		// or by the damage it deals.
		while (Passengers.Count > 0) {
            GameObject passenger = Passengers[0];
            CharacterInfo passInfo = passenger.GetComponent<CharacterInfo>();
            if (passInfo == null)
            {
                ExitPassenger(passenger, door++);
            }
            else
            {
                // Passengers that cannot die are put out, as KickAllPassengers does: by their own
                // car control, or else through the next door in turn.
                if (passInfo.LifeControl.Immortal || passInfo.LifeControl.isInvulnerable)
                {
                    if (passInfo.GetCarControl != null)
                        passInfo.GetCarControl.GetOutOfVehicle();
                    else
                        ExitPassenger(passenger, door++);
                }
                else
                {
                    passInfo.LifeControl.TakeDamage(1000, false, null);
                }
            }
			
		}
	}

	private void IfDeath(GameObject sender)
	{
		KillAllPassengers ();
	}

	void Update(){
		// This raises the chase event on every frame while the condition holds, not just once.
		if (Police && PoliceController.Instance.Stars >= 1)
			StartPlayerChase();
	}

	void Start(){
		if (!InitColor)
			ChangeRandomColor ();
	}

    void OnDisable()
    {
        if (Police)
            StopChase();
    }

	void OnEnable(){
		if (policeCar) {
			isCopCar = true;
			return;
		}
    }

	public override bool TryGetEntrance (Transform targ, out Transform outEnter)
	{
		outEnter = GetEntrance (targ);
		return outEnter != null;
	}

	public override Transform GetEntrance (Transform targ)
	{
		var targPos = targ.position;
		// The player chooses only between the first two doors, by squared distance; ties go to
		// door 1.
		bool choiseDoor = Player.Info.TF == targ;
		if (choiseDoor) {
			float dist0 = float.MaxValue;
			float dist1 = float.MaxValue;
			var temp = Doors [0].position;
			dist0 = (targPos.x - temp.x) * (targPos.x - temp.x) + (targPos.y - temp.y) * (targPos.y - temp.y) +
				(targPos.z - temp.z) * (targPos.z - temp.z);
			temp = Doors [1].position;
			dist1 = (targPos.x - temp.x) * (targPos.x - temp.x) + (targPos.y - temp.y) * (targPos.y - temp.y) +
				(targPos.z - temp.z) * (targPos.z - temp.z);
			return dist0 < dist1 ? Doors [0] : Doors [1];
		}
		// Other characters may only use doors from index Passengers.Count up to Seats - 1, so
		// Doors needs at least Seats entries. Example: Seats 4 with one passenger checks doors 1
		// to 3; a full car returns null.
		int filled = Passengers.Count;
		if(filled < Seats){
			float minDist = float.MaxValue;
			int numDoor = Seats;
			for (int i = filled; i < Seats; i++) {
				var temp = Doors[i].position;
				float dist = (targPos.x - temp.x) * (targPos.x - temp.x) + (targPos.y - temp.y) * (targPos.y - temp.y) +
					(targPos.z - temp.z) * (targPos.z - temp.z);
				if (minDist > dist) {
					minDist = dist;
					numDoor = i;
				}
			}
			return Doors[numDoor];
		}
		return null;
	}

	public  void StartPlayerChase ()
	{
		if (OnChangeChasePlayer != null)
			OnChangeChasePlayer (true);
	}

	public  void StopChase ()
	{
		if (OnChangeChasePlayer != null)
			OnChangeChasePlayer (false);
	}

	public void KickAllPassengers ()
	{
		int door = 0;
		while (Passengers.Count > 0) {
			GameObject passenger = Passengers [0];
			CharacterInfo passInfo = passenger.GetComponent<CharacterInfo>();
			if (passInfo == null) {
				ExitPassenger (passenger, door++);
			} else {
				var passCarControl = passInfo.GetCarControl;
				if (passCarControl != null) {
					passCarControl.GetOutOfVehicle ();
				} else {
					ExitPassenger (passenger, door++);
				}
			}
		}
	}

	public override bool ExitPass (GameObject passenger, bool force = false)
	{
		return ExitPassenger (passenger, 0, force);
	}

	private bool ExitPassenger (GameObject passenger, int door = 0, bool force = false)
	{
		// Callers pass door++ for each passenger, so with more passengers than doors the index is
		// clamped to the last door.
		if (door > Doors.Length - 1)
			door = Doors.Length - 1;
		Vector3 exit;
		bool outed = GetExit (ref door, out exit, force);
		if (outed) {
			outed = RemovePassenger (passenger, exit);
		}
		return outed;
	}

	/// <summary>
	/// The ray side flips with door parity: even doors cast along -right, odd along +right. The ray
	/// starts at the door moved along the car's right axis onto its centre line.
	/// </summary>
	private bool GetExit (ref int door, out Vector3 pos, bool force)
	{
		RaycastHit hit;
		// Reaches from the centre line to half the width plus 0.5; for a car 2 units wide that is
		// 1.5 units.
		Vector3 outVec = thisVehInfo.TF.right * (SizeVeh.x * 0.5f + 0.5f);
		if (door > Doors.Length - 1)
			door = Doors.Length - 1;
		Vector3 posCur = Doors [door].position;
		Vector3 side = thisVehInfo.TF.right;
		// Takes away the sideways part of the offset from the car's centre, leaving the door's
		// position along the car on its centre line.
		posCur -= side * Vector3.Dot (posCur - thisVehInfo.TF.position, side);
		// Pow(-1, door + 3) is -1 for even doors and +1 for odd ones; a hit within 1 unit means
		// that side is blocked.
		bool noOutVeh = !Physics.Raycast (posCur, outVec * Mathf.Pow (-1, door + 3), out hit, 1.0f, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore);
		if (!noOutVeh) {
			// When the chosen side is blocked, the other doors are tried from the last one down,
			// and the first unblocked one replaces door.
			for (int i = Doors.Length - 1; i >= 0; i--) {
				if (i == door)
					continue;
				posCur = Doors [i].position;
				posCur -= side * Vector3.Dot (posCur - thisVehInfo.TF.position, side);
				noOutVeh = !Physics.Raycast (posCur, outVec * Mathf.Pow (-1, i + 3), out hit, 1.0f, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore);
				if (noOutVeh) {
					door = i;
					break;
				}
			}
		}
		// Example: door 1 on a car 2 units wide gives a point 1.5 units to the car's right of the
		// centre line, level with that door.
		pos = posCur + outVec * Mathf.Pow (-1, door + 3);
		noOutVeh = true;
		return noOutVeh;
	}
	#endregion
}

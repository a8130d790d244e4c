/*
 * Caches a vehicle's transform, parent, object, rigidbody and sibling detail and life components,
 * and creates its identifier, for subclasses to extend.
 */
using UnityEngine;

public abstract class VehicleInfo : MonoBehaviour {
	public IdentifierClass ID;
	[UnityEngine.HideInInspector] public  Transform TF;
	[UnityEngine.HideInInspector] public Transform Parent;
	[UnityEngine.HideInInspector] public GameObject GO;
	[UnityEngine.HideInInspector] public Rigidbody RB;

	public CategoryVehicle VehicleType;
	[UnityEngine.HideInInspector] public VehicleDetails DetailsVehicle;
	[UnityEngine.HideInInspector] public VehicleLife LifeControlVehicle;

	virtual protected void Awake () {
		ID = new IdentifierClass();
		// The type comes from VehicleType as it stands when Awake runs, so subclasses set it
		// before calling base.Awake.
		ID.Type = (int)VehicleType;

		TF = transform;
		Parent = TF.parent;
		GO = gameObject;
		RB = GetComponent<Rigidbody>();
		DetailsVehicle = GetComponent<VehicleDetails>();
		LifeControlVehicle = GetComponent<VehicleLife>();
	}
}

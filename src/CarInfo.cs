/*
 * Sets up car-specific references from sibling components after the shared vehicle setup, then
 * derives the car's identifier and name from its details.
 */
using UnityEngine;

public sealed class CarInfo : VehicleInfo {
	[HideInInspector] public CarDetails Details;
	[HideInInspector] public CarLife LifeControl;
	[HideInInspector] public GtaStyleCarController Controller;
	[HideInInspector] public VehicleTrafficAI AI;
	[HideInInspector] public TSNavigation Navigation;

	protected override void Awake () {
		// VehicleType must be set before base.Awake, because the base copies it into ID.Type.
		VehicleType = CategoryVehicle.CAR;
		base.Awake();

		Details = GetComponent<CarDetails>();
		LifeControl = GetComponent<CarLife>();
		Controller = GetComponent<GtaStyleCarController>();
		AI = GetComponent<VehicleTrafficAI>();
		Navigation = GetComponent<TSNavigation>();

		// Details.ID is one-based and ID.ID zero-based; for example, Details.ID 3 gives ID.ID 2,
		// whose CarsKinds name becomes ID.Name.
		ID.ID = Details.ID - 1;
		ID.Name = ((CarsKinds)ID.ID).ToString();
	}
}

using UnityEngine;

public class RocketLauncher : MonoBehaviour
{
	public GameObject RocketPrefab;
	public Transform PlayerTransform;
	public Transform StartPointTransform;

	void Awake ()
	{
		
	}

	/// <summary>
	/// Every launch adds five crime points, even with no target. Without a target the rocket uses
	/// the player's local rotation.
	/// </summary>
	public void StartLaunch(){
		PoliceController.Instance.AddCrimeStar(5);
		Quaternion quatRot = PlayerTransform.localRotation;
		if(PlayerCrosshair.Instance.TARGET != null){
			// Aims 1.5 above the target's pivot, roughly at body height.
			StartPointTransform.LookAt (PlayerCrosshair.Instance.TARGET.position + Vector3.up * 1.5f);
			quatRot = StartPointTransform.rotation;
		}
		Instantiate(RocketPrefab,StartPointTransform.position,quatRot);
	}
}

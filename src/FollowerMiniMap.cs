/*
 * Keeps this object over the player at its starting height, facing straight down along the main
 * camera's heading.
 */
using UnityEngine;

public class FollowerMiniMap : MonoBehaviour
{
	private Transform thisTrans;
	private float height;
	private Vector3 tmpV3;

	private void Awake()
	{
		thisTrans = transform;
		// Fixed once; only x and z follow the player.
		height = thisTrans.position.y;
	}

	private void LateUpdate()
	{
		tmpV3 = Player.CurrentObjectPlayerControl.position;
		tmpV3.y = height;
		thisTrans.position = tmpV3;
		tmpV3 = CameraSwitcher.Instance.MainCamera.camTrans.eulerAngles;
		tmpV3.x = 90;
		tmpV3.z = 0;
		thisTrans.eulerAngles = tmpV3;
	}
}

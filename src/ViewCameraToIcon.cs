/*
 * Moves the map camera over the icon in X and Z, keeping its height, then zooms the map; it does
 * nothing unless the icon is active in the hierarchy.
 */
using UnityEngine;
using GameMaps;

public class ViewCameraToIcon : MonoBehaviour
{
	public Transform ViewCamera;
	public Transform Icon;

	public void ClickToIcon ()
	{
		if (ViewCamera != null && Icon != null && Icon.gameObject!=null && Icon.gameObject.activeInHierarchy) {
			ViewCamera.position = new Vector3 (Icon.position.x, ViewCamera.position.y, Icon.position.z);
			NewMapController.SizeToZoomed ();
		}
	}

}

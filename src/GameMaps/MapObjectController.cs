/*
 * Singleton that tracks every registered MappedObject as a MapObject. Each LateUpdate it shows or
 * hides them by distance from the player, repositions the visible ones, and moves and turns the
 * player arrows on map and minimap. The static root properties return null until Awake sets I.
 * MappedObject registers on its first Update and unregisters when disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace GameMaps
{
	public class MapObjectController : MonoBehaviour
	{
		public static Transform MapIconsRoot
		{
			get
			{
				return (MapObjectController.I != null) ? MapObjectController.I.mapIconsRoot : null;
			}
		}

		public static RectTransform MinimapIconsRoot
		{
			get
			{
				return (MapObjectController.I != null) ? MapObjectController.I.minimapIconsRoot : null;
			}
		}

		public void Active(bool state)
		{
		}

		public void Registry(MappedObject obj)
		{
			MapObject item = new MapObject(obj);
			this.ListMapObjects.Add(item);
		}

		public void RemoveObject(MappedObject obj)
		{
			// Matches by GameObject, and only the first match is removed.
			MapObject mapObject = this.ListMapObjects.Find((MapObject x) => x.MetricaInfo.gameObject == obj.gameObject);
			if (mapObject != null)
			{
				int index = this.ListMapObjects.IndexOf(mapObject);
				if (index > -1)
				{
					this.ListMapObjects.RemoveAt(index);
				}
				// Icons are destroyed only after the entry leaves the list.
				mapObject.RemoveObject();
			}
		}

		private void ManualUpdate()
		{
			Vector3 position = Player.CurrentObjectPlayerControl.position;
			for (int i = this.ListMapObjects.Count - 1; i >= 0; i--)
			{
				MapObject mapObject = this.ListMapObjects[i];
				if (!mapObject.MetricaInfo.isAlwaysVisible)
				{
					Vector3 pos = mapObject.MetricaInfo.Pos;
					pos.x -= position.x;
					pos.y -= position.y;
					pos.z -= position.z;
					// Comparing squared values avoids a square root: a MaxDist of 25 shows the
					// icon while CurDist is under 625.
					mapObject.MetricaInfo.CurDist = pos.x * pos.x + pos.y * pos.y + pos.z * pos.z;
					mapObject.Show(mapObject.MetricaInfo.CurDist < mapObject.MetricaInfo.MaxDist * mapObject.MetricaInfo.MaxDist);
				}
				// Always-visible objects skip the distance check but are still repositioned.
				if (mapObject.MetricaInfo.isVisible)
				{
					mapObject.Reposition();
				}
			}
			MapObjectController.tempV3 = Player.CurrentObjectPlayerControl.position;
			// Keeps the arrow at its own map height and takes only the player's X and Z.
			MapObjectController.tempV3.y = this.playerMapArrow.position.y;
			MapObjectController.I.playerMapArrow.position = MapObjectController.tempV3;
			// The minimap arrow turns by camera yaw minus player yaw, matching the minimap's
			// rotation with the camera.
			MapObjectController.I.playerMinimapArrow.localRotation = Quaternion.Euler(0f, 0f, CameraSwitcher.Instance.MainCamera.camTrans.eulerAngles.y - Player.CurrentObjectPlayerControl.rotation.eulerAngles.y);
			MapObjectController.I.playerMapArrow.localRotation = Quaternion.Euler(90f, 0f, -Player.CurrentObjectPlayerControl.rotation.eulerAngles.y);
			MapObjectController.I.playerMapArrow.localScale = NewMapController.I.mapScaleFactor * MapObjectController.playerMapArrowStartScale;
		}

		private void Awake()
		{
			if (MapObjectController.I == null)
			{
				MapObjectController.I = this;
				return;
			}
			// A second controller removes only its own component and keeps the first as I.
			EditorDebugError.DublicateScript(base.GetType(), MapObjectController.I.gameObject, base.gameObject, false);
			UnityEngine.Object.Destroy(this);
		}

		private void Start()
		{
			// Captured once so the arrow can be rescaled by zoom every frame without compounding.
			MapObjectController.playerMapArrowStartScale = this.playerMapArrow.localScale;
		}

		private void LateUpdate()
		{
			this.ManualUpdate();
		}

		public Transform mapIconsRoot;

		public RectTransform minimapIconsRoot;

		public Transform playerMinimapArrow;

		public Transform playerMapArrow;

		public MapObject PlayerObject;

		public static MapObjectController I;

		private List<MapObject> ListMapObjects = new List<MapObject>();

		private static Vector3 playerMapArrowStartScale = TransEx.V3One;

		private static Vector3 tempV3;
	}
}

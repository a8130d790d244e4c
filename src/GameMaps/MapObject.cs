/*
 * Keeps one mapped object's icons in step with the world. Show switches both icons on or off.
 * Reposition puts the map icon above the object and places the minimap icon relative to the
 * player, rotated with the camera. RemoveObject destroys both icon objects.
 */
using System;
using UnityEngine;
namespace GameMaps
{
	public class MapObject
	{
		public MapObject(MappedObject obj)
		{
			this.SetObject(obj);
		}

		public MapObject()
		{
			this.animationIcon = new AnimationIcon();
		}

		public void RemoveObject()
		{
			if (this.animationIcon == null)
			{
				return;
			}
			if (this.animationIcon.MapIcon != null)
			{
				UnityEngine.Object.Destroy(this.animationIcon.MapIcon.GO);
			}
			if (this.animationIcon.MiniMapIcon != null)
			{
				UnityEngine.Object.Destroy(this.animationIcon.MiniMapIcon.GO);
			}
		}

		public void SetObject(MappedObject obj)
		{
			this.MetricaInfo = obj;
			this.animationIcon = new AnimationIcon(obj);
		}

		public void Show(bool rly)
		{
			// Also checks the minimap icon's own active state, so a mismatch is corrected even
			// when isVisible already equals rly.
			if (this.MetricaInfo.isVisible != rly || this.animationIcon.MiniMapIcon.GO.activeSelf != rly)
			{
				this.animationIcon.MapIcon.GO.SetActive(rly);
				this.animationIcon.MiniMapIcon.GO.SetActive(rly);
				this.MetricaInfo.isVisible = rly;
			}
		}

		public void Reposition()
		{
			if (this.animationIcon.MapIcon.isScaleable && !this.animationIcon.activeAnimation)
			{
				this.animationIcon.MapIcon.Trans.localScale = NewMapController.I.mapScaleFactor * this.animationIcon.MapIcon.baseScale;
			}
			Vector3 position;
			position.x = this.MetricaInfo.Pos.x;
			position.y = 275f;
			position.z = this.MetricaInfo.Pos.z;
			this.animationIcon.MapIcon.Trans.position = position;
			// The world X/Z offset from the player becomes minimap X/Y, scaled by 2.5 and clamped
			// to radius 100. Example: offset (30, 0, 50) gives (75, 125), length 145.8, clamped to
			// 100.
			position = this.MetricaInfo.Pos - Player.CurrentObjectPlayerControl.position;
			position.y = position.z;
			position.z = 0f;
			position *= MapObject.realToMinimapCoeff;
			float distance = position.magnitude;
			if (distance > 100f)
			{
				position = position.normalized * 100f;
				distance = 100f;
			}
			// Acos alone covers 0 to π, so negative y is mirrored to 2π minus it. Camera yaw in
			// radians is then added so the minimap turns with the view; an offset along +x at yaw
			// 90 ends straight up.
			float angle = (distance >= Mathf.Epsilon) ? ((position.y >= 0f) ? Mathf.Acos(position.x / distance) : (2f * Mathf.PI - Mathf.Acos(position.x / distance))) : 0f;
			angle += Mathf.PI * FreeLookCam.I.camTrans.eulerAngles.y / 180f;
			position.x = distance * Mathf.Cos(angle);
			position.y = distance * Mathf.Sin(angle);
			position.z = 0f;
			this.animationIcon.MiniMapIcon.Trans.localPosition = position;
		}

		public const float realToMinimapCoeff = 2.5f;

		public MappedObject MetricaInfo;

		public AnimationIcon animationIcon;

		public int Priority;
	}
}

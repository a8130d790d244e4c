/*
 * Pairs a world-map sprite icon with a minimap UI icon for one mapped object. The constructor that
 * takes a MappedObject instantiates both prefabs under the controller's roots. It then sets
 * sprite, priority and animation from the object's fields. The empty constructor leaves both icons
 * null. MapObject reads _activeAnimation, set by pulsing or flash calls, so that its zoom scaling
 * does not override a running animation.
 */
using System;
using UnityEngine;
namespace GameMaps
{
	public class AnimationIcon
	{
		public AnimationIcon()
		{
		}

		public AnimationIcon(MappedObject inf)
		{
			this.MapIcon = UnityEngine.Object.Instantiate<GameObject>(GlobalPrefabInfo.Get("IconMap")).GetComponent<MapIcon>();
			this.MapIcon.Trans.parent = MapObjectController.MapIconsRoot;
			this.MapIcon.Trans.localRotation = TransEx.RotZero;
			this.MapIcon.isScaleable = inf.isMapScaleable;
			this.MiniMapIcon = UnityEngine.Object.Instantiate<GameObject>(GlobalPrefabInfo.Get("IconMiniMap")).GetComponent<MiniMapIcon>();
			this.MiniMapIcon.transform.SetParent(MapObjectController.MinimapIconsRoot);
			this.MiniMapIcon.transform.localScale = TransEx.V3One;
			this.SetSprite(inf.Sprite);
			this.SetPriority(inf.Priority);
			this.SetAnimations(inf.isPulsing);
		}

		public bool activeAnimation
		{
			get
			{
				return this._activeAnimation;
			}
		}

		public void SetSprite(Sprite sprite)
		{
			if (sprite == null)
			{
				return;
			}
			// Dividing by four times the extent makes the icon span 9.8 world units on each axis
			// (2 × extent × scale) whatever the sprite size; extents of 0.5 give a scale of 19.6.
			Vector3 scale = Vector3.one * 39.2f;
			scale.x /= sprite.bounds.extents.x * 4f;
			scale.y /= sprite.bounds.extents.y * 4f;
			this.MapIcon.Trans.localScale = scale;
			this.MapIcon.Trans.rotation = AnimationIcon.rotIcon;
			this.MapIcon.baseScale = scale;
			this.MapIcon.Icon.sprite = sprite;
			this.MiniMapIcon.Icon.sprite = sprite;
		}

		public void SetPriority(int priority)
		{
			this.MapIcon.Icon.sortingOrder = priority;
			// A later sibling is drawn on top in UI, so higher priority puts the minimap icon over
			// lower ones.
			this.MiniMapIcon.Trans.SetSiblingIndex(priority);
		}

		public void SetAnimations(bool isPulse = false)
		{
			if (isPulse)
			{
				this._activeAnimation = true;
				this.MapIcon.AnimControl.TA = SpriteAnimations.TypeAnimation.ShrinkEnlarge;
				this.MapIcon.AnimControl.Loop = true;
				this.MapIcon.AnimControl.PlayOnEnable = true;
				this.MiniMapIcon.AnimControl.TA = SelfAnimCanvas.TypeAnimation.ShrinkEnlarge;
			}
			// Loop and play-on-enable are set on the minimap icon even without pulsing; its
			// animation type then stays as the prefab set it.
			this.MiniMapIcon.AnimControl.Loop = true;
			this.MiniMapIcon.AnimControl.PlayOnEnable = true;
			this.PlayAnim();
		}

		public void PlayAnim()
		{
			this.MapIcon.AnimControl.PlayAnim();
			this.MiniMapIcon.AnimControl.PlayAnim();
		}

		public void StopAnim()
		{
			this.MapIcon.AnimControl.StopAnim();
			this.MiniMapIcon.AnimControl.StopAnim();
		}

		/// <summary>
		/// Only marks the animation as active; force lets this go through when one is already
		/// active.
		/// </summary>
		public void FlashAnimationActive(float time, bool force)
		{
			if (this._activeAnimation && !force)
			{
				return;
			}
			this._activeAnimation = true;
		}

		public void FlashAnimationActive(bool force)
		{
			this.FlashAnimationActive(AnimationIcon.DefaultTimeFlashAnim, force);
		}

		public const float DefaultTimeFlashAnim = 3f;

		public MapIcon MapIcon;

		public MiniMapIcon MiniMapIcon;

		private bool _activeAnimation;

		private static Quaternion rotIcon = Quaternion.Euler(90f, 0f, 0f);
	}
}

/*
 * Marks a scene object for the map. On its first Update it registers with MapObjectController.I,
 * and every Update copies its position and rotation for the icons to read. Disabling removes it,
 * so enabling it again registers it anew.
 */
using UnityEngine;
namespace GameMaps
{
	public class MappedObject : MonoBehaviour
	{
		public MappedObject.ObjectType type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}

		private void Awake()
		{
			// Checked only once; a MaxDist that is infinite or negative means always visible, and
			// later changes are ignored.
			this.isAlwaysVisible = (this.MaxDist == float.PositiveInfinity || this.MaxDist < 0f);
		}

		private void Update()
		{
			if (!this.isRegistered)
			{
				if (this.isAlwaysVisible)
				{
					// Always-visible objects never pass through the distance check, so isVisible
					// is set once here.
					this.isVisible = true;
				}
				this.isRegistered = true;
				MapObjectController.I.Registry(this);
			}
			this.Pos = base.transform.position;
			this.Dir = base.transform.rotation.eulerAngles;
		}

		private void OnDisable()
		{
			MapObjectController.I.RemoveObject(this);
			this.isRegistered = false;
		}

		private MappedObject.ObjectType _type;

		public Vector3 Pos;

		public Vector3 Dir;

		public float MaxDist = 25f;

		public float CurDist;

		public int ID;

		public int Priority;

		public Sprite Sprite;

		[HideInInspector]
		public bool isVisible;

		[HideInInspector]
		public bool isAlwaysVisible;

		public bool isMapScaleable;

		public bool isPulsing;

		private bool isRegistered;

		public enum ObjectType
		{
			Other,
			Gunshop,
			Hospital,
			Z,
			X,
			ProfitBuilding,
			MissionTarget
		}
	}
}

/*
 * Shows or hides a renderer by how far the player is from the object's position recorded at setup.
 * GetRenderData stores that position and the squared range, clamped to global limits. Update
 * compares the player's squared distance against that range and changes Renderer.enabled only when
 * the state flips, tracked in isRenderer.
 */
using UnityEngine;

namespace OptimizeOnDistance
{
	[System.Serializable]
	public class RenderData
	{
		public Renderer Renderer;
		public byte isRenderer;

		public Vector3 StaticPosition;
		public float SqrDistance;
	}

	public class RenderOnDistance : MonoBehaviour 
	{
		public float Dist = 100; // editor

		public bool DontRegister;

		[HideInInspector] public RenderData data;
		Vector3 targetPos,
				tmpV3;

		void Awake()
		{
			Init();
		}

		void Init()
		{
			data.Renderer = GetComponent<Renderer>();

			if (!data.Renderer)
			{
				Destroy(this);
				return;
			}

			GetRenderData();

			// With DontRegister false, the component removes itself after setup and the renderer
			// keeps its initial state; only with it true does Update keep checking.
			if (!DontRegister)
				Destroy(this);
		}

		public RenderData GetRenderData()
		{
			if (data == null)
				data = new RenderData();

			data.Renderer = GetComponent<Renderer>();

			if (!data.Renderer)
			{
				Destroy(this);
				return null;
			}

			data.StaticPosition = transform.position;
			// Dist 100 gives 10000 before clamping. A result of 0 or less starts the renderer
			// hidden and keeps it hidden while out of range.
			data.SqrDistance = Mathf.Clamp(Dist * Dist, GLOBAL_STATIC_INFO.MinRenderSqrDistance, GLOBAL_STATIC_INFO.MaxRenderSqrDistance);

			data.Renderer.enabled = data.SqrDistance > 0;
			data.isRenderer = (byte)(data.SqrDistance > 0 ? 1 : 0);

			return data;
		}

		void Update()
		{
			targetPos = Player.CurrentObjectPlayerControl.position;

			float targetPosX = targetPos.x;
			float targetPosY = targetPos.y;
			float targetPosZ = targetPos.z;

			tmpV3 = data.StaticPosition;

			// Comparing squared values avoids a square root. A player 120 units away gives 14400 >
			// 10000, so the renderer is hidden.
			if ((targetPosX - tmpV3.x) * (targetPosX - tmpV3.x) +
				(targetPosY - tmpV3.y) * (targetPosY - tmpV3.y) +
				(targetPosZ - tmpV3.z) * (targetPosZ - tmpV3.z) > data.SqrDistance)
			{
				if (data.isRenderer == 1)
				{
					data.Renderer.enabled = false;
					data.isRenderer = 0;
				}
			}
			else if (data.isRenderer == 0)
			{
				data.Renderer.enabled = true;
				data.isRenderer = 1;
			}
		}
	}
}

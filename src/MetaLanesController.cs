/*
 * Singleton that owns the serialized lanes. Awake resolves each lane's start and end links from
 * stored indices to lane references and sets CountLanes. GetClosestPoint then searches every lane
 * point for the one nearest a position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// DEPRECATED INFO
/// </summary>
public sealed class MetaLanesController : MonoBehaviour
{
	#region Instance
	public static MetaLanesController I;
	#endregion
	#region VARIABLES
	[HideInInspector]
	public LaneController[] lanes;
	[HideInInspector]
	public int CountLanes;
	[HideInInspector]
	public Vector3[] SpawnQuads;
	[HideInInspector]
	public int CountSpawnQuads;
	[NonSerialized]
	public List<Transform> points;

	#endregion
	#region MBehaviour
	void Awake ()
	{
		I = this;
		InitLanes ();
	}
	#endregion
	#region Create methods
	/// <summary>
	/// Lays a grid over the XZ bounding box of all lane points, one cell every MaxRadiusSpawn
	/// units, with cells stored column by column.
	/// </summary>
	private void InitSpawnQuads ()
	{
		const float max = float.MaxValue;
		const float min = float.MinValue;

		float maxX = min;
		float maxZ = min;
		float minX = max;
		float minZ = max;

		Vector3 p = TransEx.V3Zero;
		LaneController lane;

		// Needs WalkerMetaController.I set up already, and a radius above zero.
		float radius = WalkerMetaController.I.MaxRadiusSpawn;

		for (int l = CountLanes - 1; l >= 0; l--) {
			lane = lanes [l];
			for (int i = lane.CountPoints - 1; i >= 0; i--) {
				p = lane.points [i];
				if (p.x > maxX) {
					maxX = p.x;
				}
				if (p.x < minX) {
					minX = p.x;
				}
				if (p.z > maxZ) {
					maxZ = p.z;
				}
				if (p.z < minZ) {
					minZ = p.z;
				}
			}
		}
		// Example: X from 0 to 10 with radius 4 gives (int)2.5 + 1 = 3 columns, at 0, 4 and 8.
		int xSum = (int)((maxX - minX) / radius) + 1;
		int zSum = (int)((maxZ - minZ) / radius) + 1;
		CountSpawnQuads = xSum * zSum;
		SpawnQuads = new Vector3[CountSpawnQuads];
		for (int i = 0; i < xSum; i++) {
			p.x = minX + radius * i;
			for (int j = 0; j < zSum; j++) {
				p.z = minZ + radius * j;
				// Y is left as the Y of the last lane point read, so every cell shares it.
				SpawnQuads [i * zSum + j] = p;
			}
		}
	}
	private void InitLanes ()
	{
		var laneCount = lanes.Length - 1;
		for (int l = laneCount; l >= 0; l--) {
			var lane = lanes [l];
			for (int i = lane.lanesFromStart.Length - 1; i >= 0; i--) {
				var lTL = lane.lanesFromStart [i];
				// Every NumTargetLane must be a valid index in lanes.
				lTL.targetLane = lanes [lTL.NumTargetLane];
			}
			for (int i = lane.lanesFromEnd.Length - 1; i >= 0; i--) {
				var lTL = lane.lanesFromEnd [i];
				lTL.targetLane = lanes [lTL.NumTargetLane];
			}
		}
		// Set last; GetClosestPoint bounds its loop with it, so it reads nothing before Awake.
		CountLanes = lanes.Length;
	}
	#endregion 
	#region Metods
	public LaneController LaneByPoint (Transform point)
	{
		return null;
	}

	public LaneController LaneByPoint (Vector3 point)
	{
		return null;
	}

	public LaneController RandomLane (LaneController zzz)
	{
		return null;
	}

	/// <summary>
	/// Compares squared distances, so no square root is needed. With no lanes it still reads
	/// lanes[0].
	/// </summary>
	public int GetClosestPoint (Vector3 pFrom, out LaneController _lane)
	{
		int numBestL = 0;
		int numBestP = 0;
		float distance = float.MaxValue;
		float tempValue;
		Vector3 pTarget;
		LaneController lane;
		for (int l = CountLanes - 1; l >= 0; l--) {
			lane = lanes [l];
			for (int p = lane.CountPoints - 1; p >= 0; p--) {
				pTarget = lane.points [p];
				tempValue = (pTarget.x - pFrom.x) * (pTarget.x - pFrom.x) + (pTarget.y - pFrom.y) * (pTarget.y - pFrom.y)
				+ (pTarget.z - pFrom.z) * (pTarget.z - pFrom.z);
				// Strict comparison with the loops running backwards means ties go to the higher
				// lane and point index.
				if (tempValue < distance) {
					distance = tempValue;
					numBestL = l;
					numBestP = p;
				}
			}
		}
		_lane = lanes [numBestL];
		return numBestP;
	}

	public Vector3 GetNearPoint (Transform zzz)
	{
		return Vector3.zero;
	}
	public Transform GetNearPoint (Transform zzz, float yyy)
	{
		return null;
	}
	#endregion
}

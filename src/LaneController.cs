/*
 * Serialized lane data: a path of points and links to other lanes by index at either end.
 */
using UnityEngine;
using System;

/// <summary>
/// DEPRECATED INFO
/// </summary>
[Serializable]
public class LaneController
{
	public Vector3[] points;
	public short CountPoints;
	/// <summary>
	/// CountPoints, not points.Length, bounds the loops that read points.
	/// </summary>
	public int ID;
	public LaneToLane[] lanesFromStart;
	public LaneToLane[] lanesFromEnd;

	[Serializable]
	public class LaneToLane
	{
		public short NumTargetLane;
		public short NumTargetPoint;
		/// <summary>
		/// Not saved; MetaLanesController.InitLanes fills it from NumTargetLane in Awake.
		/// </summary>
		[NonSerialized]
		public LaneController targetLane;
		public Rule rule;
	}
} 

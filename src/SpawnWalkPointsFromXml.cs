/*
 * Turns the lane points held by a TSMainManager into child GameObjects and then tidies them.
 * Extract builds one "Lane i" child per lane, with one copy of markToCopy per point. GetLanes must
 * then fill trLanes from children whose names contain "Lane", because the other methods work only
 * on that list. Purge thins short, nearly straight runs, CorrectLanes moves each lane's pivot onto
 * its first point, RemoveOnePointLanes drops lanes with fewer than two points, and CorrectNames
 * renumbers what is left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using static TSNavigation;

public class SpawnWalkPointsFromXml : MonoBehaviour
{
	//public election
	public GameObject markToCopy;
	public List<Transform> trLanes;

	//private election
	TSLaneInfo[] lanes;
	public Queue<TSNavigation.TSReservedPoints> reservedPoints = new Queue<TSReservedPoints>();
	public float smallAngle = 1.5f;
	public float smallDistance = 5f;
	#region Extract
	public void Extract()
	{
		lanes = (FindObjectOfType(typeof(TSMainManager)) as TSMainManager).lanes;
		
		for (int i = 0; i < lanes.Length; i++)
		{
			GameObject insert = new GameObject("Lane " + i);
			insert.transform.parent = this.transform;
			insert.transform.localPosition = Vector3.zero;
			for (int j = 0; j < lanes[i].points.Length; j++)
			{
				GameObject complete = Instantiate(markToCopy);
				complete.name = "MovementPoint " + j;
				complete.transform.parent = insert.transform;
				complete.transform.position = lanes[i].points[j].point;
			}
		}
	}
	#endregion

	#region GetLanes
	public void GetLanes()
	{
		trLanes.Clear();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform tmp = transform.GetChild(i);
			if (tmp.name.Contains("Lane"))
			{
				trLanes.Add(tmp);
			}
		}
	}
	#endregion

	#region Purge
	public void Purge()
	{
		for (int i = 0; i < trLanes.Count; ++i)
		{
			if (i >= trLanes.Count)
			{
				continue;
			}
			if (trLanes[i].childCount >= 3)
			{
				//Begin Purge
				List<Transform> lane = new List<Transform>();
				//Get list of vertices
				for (int j = 0; j < trLanes[i].childCount; ++j)
				{
					lane.Add(trLanes[i].GetChild(j));
				}
				for (int k = 0; k < lane.Count - 2; ++k)
				{
					Vector3 firstDirectionFromVertex = lane[k + 1].position - lane[k].position;
					Vector3 secondDirectionFromVertex = lane[k + 2].position - lane[k + 1].position;
					// Removes the middle point when the turn at it is under smallAngle degrees and
					// the segment leading to it is shorter than smallDistance; for example, points
					// at 0, 2 and 4 on a line give an angle of 0 and a length of 2, so the point
					// at 2 is removed.
					if (Vector3.Angle(firstDirectionFromVertex, secondDirectionFromVertex) < smallAngle && firstDirectionFromVertex.magnitude < smallDistance)
					{
						GameObject.DestroyImmediate(lane[k + 1].gameObject);
						lane.RemoveAt(k + 1);
						// Stepping back re-tests the same k against the point that now follows it.
						k--;
					}
				}
			}
		}
	}
	#endregion

	#region CorrectLanes
	public void CorrectLanes()
	{
		for (int i = 0; i < trLanes.Count; ++i)
		{
			if (i >= trLanes.Count)
			{
				continue;
			}
			if (trLanes[i].childCount < 1)
			{
				continue;
			}
			Vector3 difference = trLanes[i].GetChild(0).position - trLanes[i].position;
			//Get list of vertices
			List<Transform> lane = new List<Transform>();
			for (int j = 0; j < trLanes[i].childCount; ++j)
			{
				lane.Add(trLanes[i].GetChild(j));
			}
			// Moving the parent also shifts its children, so each child is moved back by the same
			// offset to keep its world position.
			trLanes[i].position += difference;
			for (int j = 0; j < lane.Count; ++j)
			{
				lane[j].position -= difference;
			}
		}
	}
	#endregion

	#region RemoveOnePointLanes
	public void RemoveOnePointLanes()
	{
		for (int i = 0; i < trLanes.Count; ++i)
		{
			if (trLanes[i].childCount < 2)
			{
				GameObject.DestroyImmediate(trLanes[i].gameObject);
				trLanes.RemoveAt(i);
				// Decrementing keeps the lane that slid into index i from being skipped.
				--i;
			}
		}
	}
	#endregion

	#region CorrectNames
	public void CorrectNames()
	{
		for (int i = 0; i < trLanes.Count; ++i)
		{
			trLanes[i].name = "Lane " + i;
			//Get list of vertices
			List<Transform> lane = new List<Transform>();
			for (int j = 0; j < trLanes[i].childCount; ++j)
			{
				lane.Add(trLanes[i].GetChild(j));
			}
			for (int j = 0; j < lane.Count; ++j)
			{
				lane[j].name = "MovementPoint " + j;
			}
		}
	}
	#endregion
}

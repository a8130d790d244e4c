/*
 * Merges lanes by moving every child of Lanes[1] onward under Lanes[0], adding its old lane's name
 * to each child's name.
 */
using UnityEngine;

public class CombineLanes : MonoBehaviour
{
	public Transform[] Lanes;

	public void Combine()
	{
		if(Lanes.Length == 0)
		{
			return;
		}
		Transform newParent = Lanes[0];
		for(int i = 1; i < Lanes.Length; ++i)
		{
			Transform lane = Lanes[i];
			Debug.Log(lane.childCount);
			// Walks backwards because each reparented child leaves lane.
			for(int index = lane.childCount - 1; index >= 0; --index)
			{
				Debug.Log("AA");
				Object child = lane.GetChild(index).gameObject;
				child.name = child.name + "_" + lane.gameObject.name;
				lane.GetChild(index).SetParent(newParent);
			}
		}
	}

	public void CatchEndsLane()
	{
		
	}
}

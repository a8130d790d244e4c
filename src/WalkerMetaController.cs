using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the walkers on the lane points of TSMainManager around the player, up to CountWalkers
/// within MaxRadiusSpawn, and takes away the ones left beyond it.
/// </summary>
public class WalkerMetaController : MonoBehaviour
{
    public static WalkerMetaController I;
    public bool IsSpawningOnDistance = true;
    public float MaxRadiusSpawn = 100f;
    public GameObject Walker;
    public int CountWalkers = 5;

    readonly List<GameObject> walkers = new List<GameObject>();

    void Awake()
    {
        I = this;
    }

    void Update()
    {
        if (!IsSpawningOnDistance)
            return;
        Vector3 center = Player.CurrentObjectPlayerControl.position;
        float sqrRadius = MaxRadiusSpawn * MaxRadiusSpawn;
        for (int i = walkers.Count - 1; i >= 0; i--)
            if (!walkers[i] || (walkers[i].transform.position - center).sqrMagnitude > sqrRadius)
            {
                Destroy(walkers[i]);
                walkers.RemoveAt(i);
            }
        if (walkers.Count >= CountWalkers)
            return;
        // One try a frame, at a random lane point.
        TSLaneInfo lane = TSMainManager.Instance.lanes[Random.Range(0, TSMainManager.Instance.CountLanes)];
        Vector3 point = lane.points[Random.Range(0, lane.CountPoints)].point;
        if ((point - center).sqrMagnitude <= sqrRadius)
            walkers.Add(Instantiate(Walker, point, Quaternion.identity));
    }

    public void DespawnAll()
    {
        foreach (GameObject walker in walkers)
            Destroy(walker);
        walkers.Clear();
    }
}

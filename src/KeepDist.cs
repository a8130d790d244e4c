using System;
using UnityEngine;

/// <summary>
/// Keeps the runner car it sits on ahead of the player's car: the nearer the player, the faster the
/// runner may go, from maximumSpeed close by down to minimalSpeed at desiredDistance and beyond.
/// When the player falls farther behind than terminationDist, OnTermination is raised, once until
/// Reset.
/// </summary>
public class KeepDist : MonoBehaviour
{
    public float desiredDistance;
    public float terminationDist;
    public float minimalSpeed;
    public float maximumSpeed;
    public CarInfo playerInfo;
    public event Action OnTermination;

    private GtaStyleCarController runner;
    private bool isTerminated;

    void Awake()
    {
        runner = GetComponent<GtaStyleCarController>();
    }

    void Update()
    {
        if (isTerminated)
            return;
        float distance = Vector3.Distance(transform.position, playerInfo.TF.position);
        runner.maxSpeed = Mathf.Lerp(maximumSpeed, minimalSpeed, distance / desiredDistance);
        if (distance > terminationDist)
        {
            isTerminated = true;
            if (OnTermination != null)
                OnTermination();
        }
    }

    public void Reset()
    {
        isTerminated = false;
    }
}

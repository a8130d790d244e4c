using System;
using UnityEngine;

/// <summary>
/// The cutscene and shootout camera: a rig that flies to a point's place and heading, with a pivot
/// under it and the camera under the pivot. Its camera is on while it is enabled.
/// </summary>
public class FlyingCamImproved : MonoBehaviour
{
    public static FlyingCamImproved I;
    public Transform Pivot;
    public Camera Cam;
    /// <summary> The share of a flight made in a second: 1 flies in 1 s, 0.4 in 2.5 s. </summary>
    public float FlySpeed = 1f;
    public event Action OnFlyEnd;

    private Transform target;
    private Vector3 fromPos;
    private Quaternion fromRot;
    private float progress;

    void Awake()
    {
        I = this;
        Cam.enabled = enabled;
    }

    void OnEnable()
    {
        Cam.enabled = true;
    }

    void OnDisable()
    {
        Cam.enabled = false;
    }

    /// <summary>
    /// Stops the flight where the camera is; OnFlyEnd is not raised.
    /// </summary>
    public void AbortFlight()
    {
        target = null;
    }

    public void ChangeCamPos(float x, float y, float z)
    {
        Cam.transform.localPosition = new Vector3(x, y, z);
    }

    public void ChangePivot(float x, float y, float z)
    {
        Pivot.localPosition = new Vector3(x, y, z);
    }

    /// <summary>
    /// A negative plane keeps the one the camera has.
    /// </summary>
    public void ChangeClippingPlanes(float near, float far)
    {
        if (near >= 0f) Cam.nearClipPlane = near;
        if (far >= 0f) Cam.farClipPlane = far;
    }

    /// <summary>
    /// Flies from where the rig is to the target's place and heading, then raises OnFlyEnd.
    /// </summary>
    public void FlyFromTo(Transform target)
    {
        this.target = target;
        fromPos = transform.position;
        fromRot = transform.rotation;
        progress = 0f;
    }

    /// <summary>
    /// Puts the rig at once on the target's place and heading, with the camera distance behind
    /// the pivot; a flight under way stops.
    /// </summary>
    public void Relocate(Transform target, float distance)
    {
        AbortFlight();
        transform.position = target.position;
        transform.rotation = target.rotation;
        ChangeCamPos(0f, 0f, distance);
    }

    void LateUpdate()
    {
        if (target == null)
            return;
        progress = Mathf.Min(progress + Time.deltaTime * FlySpeed, 1f);
        transform.position = Vector3.Lerp(fromPos, target.position, progress);
        transform.rotation = Quaternion.Slerp(fromRot, target.rotation, progress);
        if (progress >= 1f)
        {
            target = null;
            if (OnFlyEnd != null)
                OnFlyEnd();
        }
    }
}

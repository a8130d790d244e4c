using UnityEngine;

/// <summary>
/// Finds and holds the player's current target: the nearest living character tagged "AI" or
/// "Victim" within Radius in front of the camera. While enabled it drops a target that died or
/// went out of reach and looks for one when it holds none; TargetView shows the held one.
/// </summary>
public class PlayerCrosshair : MonoBehaviour
{
    public static PlayerCrosshair Instance;
    public FreeLookCam Cam;
    public TargetCrosshair TargetView;
    public float Radius = 30f;
    public Transform TARGET;
    public bool HAS_TARGET;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (TARGET != null && !IsTarget(TARGET.GetComponent<Healther>()))
            DisableTarget();
        if (TARGET == null)
            FindNextTarget();
    }

    bool IsTarget(Healther healther)
    {
        if (healther == null || healther.HP <= 0 || !healther.gameObject.activeInHierarchy || Player.Info == null)
            return false;
        if (!healther.CompareTag("AI") && !healther.CompareTag("Victim"))
            return false;
        Vector3 toTarget = healther.transform.position - Player.Info.TF.position;
        return toTarget.sqrMagnitude <= Radius * Radius && Vector3.Dot(toTarget, Cam.camTrans.forward) > 0f;
    }

    /// <summary> Takes the nearest target other than the one held; with none, keeps a held one that is still a target. </summary>
    public void FindNextTarget()
    {
        Transform next = null;
        float best = float.MaxValue;
        foreach (Collider c in Physics.OverlapSphere(Player.Info.TF.position, Radius))
        {
            Healther healther = c.GetComponentInParent<Healther>();
            if (healther == null || healther.transform == TARGET || !IsTarget(healther))
                continue;
            float d = (healther.transform.position - Player.Info.TF.position).sqrMagnitude;
            if (d < best)
            {
                best = d;
                next = healther.transform;
            }
        }
        if (next == null)
        {
            if (TARGET != null && !IsTarget(TARGET.GetComponent<Healther>()))
                DisableTarget();
            return;
        }
        TARGET = next;
        HAS_TARGET = true;
        TargetView.SetTarget(next);
    }

    public void DisableTarget()
    {
        TARGET = null;
        HAS_TARGET = false;
        TargetView.ClearTarget();
    }
}

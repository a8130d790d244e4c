/*
 * Keeps a screen-space arrow for each registered world target: an on-screen target gets an arrow
 * above it pointing down, and an off-screen target gets an arrow near the screen edge pointing its
 * way. Arrows are taken from and returned to the MiniPullCheckArrow component on the same object.
 * LateUpdate repositions the arrows through ViewCam, and the pause panel's Activity event hides or
 * shows the arrows in use.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MiniPullCheckArrow))]
public class CheckPointArrow : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one reached.
    /// </summary>
    public static CheckPointArrow Instance;
    public Camera ViewCam;
    private NodeCheckPointArrow node;

    private Vector3 relPos;

    private Vector3 dirLocal;

    private MiniPullCheckArrow pullArrow;

    /// <summary>
    /// Several nodes may share one target, and Remove drops all of them.
    /// </summary>
    private List<NodeCheckPointArrow> targets = new List<NodeCheckPointArrow>();
    
    private void Awake()
    {
        Instance = this;
        pullArrow = GetComponent<MiniPullCheckArrow>();
    }
    
    private void Start()
	{
        UIPausePanel.I.Activity += OnActivityPause;
    }

    private void OnActivityPause(int id, bool status)
    {
        // A true status hides the arrows in use, and false shows them again.
        if (status)
            InActive();
        else
            Active();
    }

    public void AddTarget(Transform target)
    {
		targets.Add(new NodeCheckPointArrow()
        {
            Target = target,
            Obj = pullArrow.Get(),
            Offset = TransEx.V3Zero
        });
    }
    public void AddTarget(Transform target, Vector3 offset)
    {
		targets.Add(new NodeCheckPointArrow()
    {
        Target = target,
        Obj = pullArrow.Get(),
        Offset = offset
    });
    }
    /// <summary>
    /// Takes away every arrow of the target; i steps back after each removal so the next node is
    /// not skipped.
    /// </summary>
    public void Remove(Transform target)
    {
		for(int i = 0; i < targets.Count; ++i)	
        if (this.targets[i].Target == target)
        {
            this.pullArrow.Return(this.targets[i].Obj);
            this.targets.Remove(this.targets[i]);
            i--;
        }
    }

    public void InActive()
    {
        pullArrow.ActivityUsedArrows(false);
    }

    public void Active()
    {
        pullArrow.ActivityUsedArrows(true);
    }
    public void Clear()
    {
        targets.Clear();
        pullArrow.ClearAll();
    }

    private void LateUpdate()
    {
        if (ViewCam != null && ViewCam.isActiveAndEnabled)
        {
            this.ArrowPositioning();
        }
    }

    private void ArrowPositioning()
    {
        var camT = ViewCam.transform;
        var camPos = camT.position;
        for (var i = 0; i < this.targets.Count; i++)
        {
            node = this.targets[i];
            if (node.Target != null && node.Obj != null)
            {
                // The offset is added to the target before projection; z is the depth in front of
                // the camera.
                this.relPos = this.ViewCam.WorldToScreenPoint(node.Target.position + node.Offset);
                // Visible means strictly inside the screen rectangle and in front of the camera.
                // The arrow's x is kept 25 px from the sides, it is lifted by half its height, and
                // a 180° z turn points it down at the target.
                if (this.relPos.x < Screen.width && this.relPos.x > 0 && this.relPos.y < Screen.height &&
                    this.relPos.y > 0 && this.relPos.z > 0f)
                {
                    node.Obj.position = new Vector2(
                        Mathf.Clamp(this.relPos.x, 25, Screen.width - 25), this.relPos.y + node.Obj.sizeDelta.y / 2f);
                    node.Obj.rotation = Quaternion.Euler(0f, 0f, 180f);
                }
                else
                {
                    // Off screen, the target's direction in camera space (x right, y up) turns the
                    // arrow's up axis toward it. The arrow sits 500 px from the screen centre
                    // along that axis, kept 50 px inside the edges; on a 1920×1080 screen a target
                    // straight to the right gives (1460, 540).
                    this.relPos = camT.InverseTransformDirection(node.Target.position - camPos);
                    node.Obj.rotation = Quaternion.LookRotation(Vector3.forward, this.relPos);
                    this.dirLocal = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f) + node.Obj.up * 500f;
                    node.Obj.position = new Vector2(
                        Mathf.Clamp(this.dirLocal.x, 50f, Screen.width - 50f),
                        Mathf.Clamp(this.dirLocal.y, 50f, Screen.height - 50f));
                }
            }
	        else
            {
                // Nodes whose target or arrow was destroyed are dropped, a live arrow going back to
                // the pool, and i is stepped back so the next node is not skipped.
                if (node.Obj != null)
                    this.pullArrow.Return(node.Obj);
                this.targets.RemoveAt(i);
                i--;
            }
        }
    }

    private class NodeCheckPointArrow
    {
        public Transform Target;

        public RectTransform Obj;

        public Vector3 Offset;
    }
}

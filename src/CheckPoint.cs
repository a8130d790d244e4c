using UnityEngine;
using System;

/// <summary>
/// Main Class for Check Point
/// </summary>
public class CheckPoint : MonoBehaviour
{
    /// <summary>
    /// What action must PerformEvents when a point checked
    /// </summary>
    public Action<GameObject> OnChecked;
    /// <summary>
    /// What action must PerformEvents in case of a error check point
    /// </summary>
    public Action<GameObject> OnFailChecked;

    /// <summary>
    /// ID, Index and type are only stored here; this class does not read them.
    /// </summary>
    public int ID;
    public int Index;
    public CheckPointType type;
    public bool isCompleted;
    /// <summary>
    /// item info
    /// </summary>
    public Texture icon;

    /// <summary>
    /// Transform cashe
    /// </summary>
    private Transform ThisTrans;
    /// <summary>
    /// Status CheckPoint
    /// </summary>
    private bool isActive;

    void Start()
    {
        // ThisTrans stays null until Start runs, so GetTransform returns null before that.
        ThisTrans = transform;
    }

    public virtual Transform GetTransform()
    {
        return ThisTrans;
    }
    /// <summary>
    /// Activate point
    /// </summary>
    public virtual void SetActive()
    {
        gameObject.SetActive(true);
        isActive = true;
    }
    /// <summary>
    /// Disactivate point
    /// </summary>
	public virtual void SetInActive()
    {
        gameObject.SetActive(false);
        isActive = false;
    }
    /// <summary>
    /// Is point active
    /// </summary>
    /// <returns></returns>
    public virtual bool IsActive()
    {
        return isActive;
    }
    /// <summary>
	/// Call when Check point it is completed.
	/// </summary>
    public virtual void Check()
    {
        isCompleted = true;
    }
    /// <summary>
    /// Find position
    /// </summary>
    /// <returns>If equal null - default position</returns>
    public virtual Transform GetPointPosition()
    {
        return null;
    }
    /// <summary>
    /// Icon IU
    /// </summary>
    /// <returns></returns>
    public virtual Texture GetIcon()
    {
        return icon;
    }
}

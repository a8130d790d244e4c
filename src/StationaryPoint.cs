using UnityEngine;

/// <summary>
/// Base of CheckPoint
/// </summary>
public class StationaryPoint : CheckPoint
{
    //Must it be check
    public bool isChecked;
    /// <summary>
    /// Position
    /// </summary>
    public Transform pointTransform;
    //Visualization
    GameObject mark;

    /// <summary>
    /// Get position for arrow UI
    /// </summary>
    /// <returns></returns>
    public override Transform GetPointPosition()
    {
        return pointTransform;
    }

    /// <summary>
    /// Enables the object without setting isActive, so IsActive stays false for stationary points.
    /// </summary>
    public override void SetActive()
    {
        gameObject.SetActive(true);
    }

    void OnTriggerEnter(Collider coll)
    {
        // Accepts the player or any object with a CheckPoint in its parents.
        if (coll.gameObject.tag == "Player" || coll.gameObject.GetComponentInParent<CheckPoint>() != null)
        {
            // The point hides itself only when someone listens to OnChecked; without a listener it
            // stays and can fire again.
            if (OnChecked != null)
            {
                OnChecked(gameObject);
                gameObject.SetActive(false);
            }
        }
    }
}

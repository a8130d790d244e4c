using UnityEngine;

/// <summary>
/// The map's view camera and zoom. mapScaleFactor is the camera's size against the whole map's,
/// so the map icons, scaled by it, keep their size on the screen.
/// </summary>
public class NewMapController : MonoBehaviour
{
    public static NewMapController I;
    public Camera ViewCamera;
    public float MapSize = 500f;
    public float ZoomedSize = 100f;
    public float mapScaleFactor = 1f;

    void Awake()
    {
        I = this;
        SetSize(ViewCamera.orthographicSize);
    }

    /// <summary>
    /// Zooms the view camera in to the zoomed size.
    /// </summary>
    public static void SizeToZoomed()
    {
        I.SetSize(I.ZoomedSize);
    }

    void SetSize(float size)
    {
        ViewCamera.orthographicSize = size;
        mapScaleFactor = size / MapSize;
    }
}

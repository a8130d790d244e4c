using UnityEngine;

public class Tracker : MonoBehaviour
{
    private Transform selfTrans;
    public bool fixX;
    public bool fixY;
    public bool fixZ;
    public Vector3 Offset = new Vector3(0, 0, 0);

    void Awake()
    {
        selfTrans = transform;
    }
    /// <summary>
    /// Runs after the frame's Update calls, so it uses the controlled object's position for this
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        // Each fixed axis is replaced by the matching Offset component; with fixY and Offset.y 10
        // the tracker stays at height 10. Free axes ignore Offset.
        Vector3 cur = Player.CurrentObjectPlayerControl.position;
        if (fixX)
            cur.x = Offset.x;
        if (fixY)
            cur.y = Offset.y;
        if (fixZ)
            cur.z = Offset.z;
        selfTrans.position = cur;
    }
}

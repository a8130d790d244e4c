using UnityEngine;

public class FollowingInUpdate : MonoBehaviour {
    public bool CopyPosX = false,
                CopyPosZ = false,
                CopyPosY = false,

                CopyRotX = false,
                CopyRotY = false,
                CopyRotZ = false;

    public Transform Target;

    private Transform thisTrans;
    /// <summary>
    /// Cached in Awake. Axes that are not copied keep their Awake values, not the current ones.
    /// </summary>
    private Vector3 pos, rot;

    void Awake()
    {
        thisTrans = transform;
        pos = thisTrans.position;
        rot = thisTrans.eulerAngles;
    }

    /// <summary>
    /// Target must be assigned, since it is read every frame whenever any axis is copied.
    /// </summary>
    void Update()
    {
        // Если что то должно копироваться по всем трем координатам.
        if (CopyPosX && CopyPosY && CopyPosZ)
            thisTrans.position = Target.position;
        // Если что-то нужно потключать по какому-то одному из осей.
        else if (CopyPosX || CopyPosY || CopyPosZ)
        {
            Vector3 pos1 = Target.position;

            if (CopyPosX)
                pos.x = pos1.x;
            if (CopyPosY)
                pos.y = pos1.y;
            if (CopyPosZ)
                pos.z = pos1.z;

            thisTrans.position = pos;


        }

        // Если что то должно копироваться по всем трем координатам.
        if (CopyRotX && CopyRotY && CopyRotZ)
            thisTrans.rotation = Target.rotation;
        // Если что-то нужно потключать по какому-то одному из осей.
        else if (CopyRotX || CopyRotY || CopyRotZ)
        {
            // Partial rotation copies go through Euler angles, so they mix axes of Unity's
            // decomposition rather than the true rotation.
            Vector3 rot1 = Target.eulerAngles;

            if (CopyRotX)
                rot.x = rot1.x;
            if (CopyRotY)
                rot.y = rot1.y;
            if (CopyRotZ)
                rot.z = rot1.z;

            thisTrans.eulerAngles = rot;
        }
    }
}

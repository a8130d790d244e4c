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
            Vector3 targetPos = Target.position;

            if (CopyPosX)
                pos.x = targetPos.x;
            if (CopyPosY)
                pos.y = targetPos.y;
            if (CopyPosZ)
                pos.z = targetPos.z;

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
            Vector3 targetRot = Target.eulerAngles;

            if (CopyRotX)
                rot.x = targetRot.x;
            if (CopyRotY)
                rot.y = targetRot.y;
            if (CopyRotZ)
                rot.z = targetRot.z;

            thisTrans.eulerAngles = rot;
        }
    }
}

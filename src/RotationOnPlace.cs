using UnityEngine;

public class RotationOnPlace : MonoBehaviour
{
    /// <summary>
    /// Скорость вращения
    /// </summary>
    public float SpeedRotate;
    /// <summary>
    /// Масштабирование по времени
    /// </summary>
    public bool Unscale;
    /// <summary>
    /// Сохранение остальных вращений
    /// </summary>
    public bool SaveRotate;
    /// <summary>
    /// Локальный кэш трансформа
    /// </summary>
    [HideInInspector]
    public Transform TF;
    /// <summary>
    /// The angle is kept here rather than read each frame, so it keeps growing past 360 without
    /// resetting.
    /// </summary>
    private float y;

    void Awake()
    {
        TF = transform;
        y = TF.eulerAngles.y;
    }

    void Update()
    {
        // SpeedRotate is in degrees per second; Unscale keeps it spinning while game time is
        // slowed or paused.
        y += SpeedRotate * (Unscale ? TimeManager.UnscaledDeltaTime : TimeManager.TimeDeltaTime);
        Vector3 res;
        res.y = y;
        if (SaveRotate)
        {
            // With SaveRotate, tilt on x and z is kept; otherwise it is set to zero each frame.
            res.x = TF.rotation.eulerAngles.x;
            res.z = TF.rotation.eulerAngles.z;
        }
        else
        {
            res.x = res.z = 0;
        }
        TF.rotation = Quaternion.Euler(res);
    }
}

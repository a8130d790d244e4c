using UnityEngine;

/// <summary>
/// The player camera: a rig (thisTrans) that follows what the player controls, the character or
/// its car, with the camera (camTrans) behind it. While the player handles it the touch pad turns
/// it; in a car it swings behind the car; in a fixed direction it keeps the heading it was given.
/// </summary>
public class FreeLookCam : MonoBehaviour, ICameraManageable
{
    public static FreeLookCam I;
    public Camera cam;
    public Transform camTrans;
    public Transform thisTrans;
    public CameraState CurrentState;
    public CameraState PrevState;
    public float MoveSpeed = 10f;
    public float TurnSpeed = 90f;
    public float CarTurnSpeed = 2f;

    private float lookAngle;
    private Vector3 defaultCamPos;
    private Vector3 camPos;
    private float shakeTime;
    private float shakePower;

    void Awake()
    {
        I = this;
        defaultCamPos = camPos = camTrans.localPosition;
        lookAngle = thisTrans.eulerAngles.y;
    }

    public void SetMode(CameraState state)
    {
        PrevState = CurrentState;
        CurrentState = state;
        // The heading given to the rig (LookAt, a car's heading) is where turning goes on from.
        lookAngle = thisTrans.eulerAngles.y;
        if (state != CameraState.AUTO_CAR)
            camPos = defaultCamPos;
    }

    public void TurnOn()
    {
        enabled = true;
        cam.enabled = true;
    }

    public void TurnOff()
    {
        enabled = false;
        cam.enabled = false;
    }

    public void ShakeIt(float time, float power)
    {
        shakeTime = time;
        shakePower = power;
    }

    /// <summary>
    /// Lifts the camera by the car's height and moves it back by the car's length, so the car is
    /// in view; SetMode out of the car mode puts it back.
    /// </summary>
    public void PositionCameraToCar(Vector3 size)
    {
        camPos = new Vector3(defaultCamPos.x, defaultCamPos.y + size.y, defaultCamPos.z - size.z);
    }

    void LateUpdate()
    {
        Transform target = Player.CurrentObjectPlayerControl;
        if (target == null)
            return;
        float dt = TimeManager.TimeDeltaTime;
        thisTrans.position = Vector3.Lerp(thisTrans.position, target.position, dt * MoveSpeed);

        switch (CurrentState)
        {
            case CameraState.HANDLE:
            case CameraState.PC:
                if (ManualTouch.I != null)
                    lookAngle += ManualTouch.I.PublicMotionPoint.x * TurnSpeed * dt;
                thisTrans.rotation = Quaternion.Euler(0f, lookAngle, 0f);
                break;
            case CameraState.AUTO_CAR:
                lookAngle = Mathf.LerpAngle(lookAngle, target.eulerAngles.y, dt * CarTurnSpeed);
                thisTrans.rotation = Quaternion.Euler(0f, lookAngle, 0f);
                break;
        }

        Vector3 shake = Vector3.zero;
        if (shakeTime > 0f)
        {
            shakeTime -= dt;
            shake = Random.insideUnitSphere * shakePower;
        }
        camTrans.localPosition = camPos + shake;
    }
}

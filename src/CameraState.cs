/// <summary>
/// How the free-look camera is steered.
/// </summary>
public enum CameraState
{
    HANDLE,
    FixedDirection,
    AUTO_CAR,
    PC
}

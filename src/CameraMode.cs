/// <summary>
/// What the player camera follows: nothing, the character, or the car.
/// </summary>
public enum CameraMode
{
    NONE,
    THIRD_PERSON,
    CAR_MODE
}

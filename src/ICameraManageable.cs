
/// <summary>
/// A camera the camera switcher turns on and off.
/// </summary>
public interface ICameraManageable
{
    void TurnOn();
    void TurnOff();
}

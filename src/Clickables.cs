/// <summary>
/// Elements of the attack button.
/// </summary>
public enum Clickables
{
    TargetView
}

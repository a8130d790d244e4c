/// <summary>
/// How fast a character moves.
/// </summary>
public enum MovementType
{
    Idle,
    Walk,
    Run
}

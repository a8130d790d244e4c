/// <summary>
/// What a policeman does.
/// </summary>
public enum PolicemanState
{
    Idle,
    Attack
}

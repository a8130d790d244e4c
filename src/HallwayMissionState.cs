/// <summary>
/// State of a hallway shootout.
/// </summary>
public enum HallwayMissionState
{
    AVAILABLE
}

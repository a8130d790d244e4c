/// <summary>
/// State of a hallway shootout: ready to start, under way, won.
/// </summary>
public enum HallwayMissionState
{
    AVAILABLE,
    IN_PROGRESS,
    COMPLETED
}

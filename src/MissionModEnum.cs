/// <summary>
/// How a side mission is timed.
/// </summary>
public enum MissionModEnum
{
    TimeToFinish
}

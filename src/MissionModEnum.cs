/// <summary>
/// How a side mission is timed: against a countdown, or with no time limit.
/// </summary>
public enum MissionModEnum
{
    TimeToFinish,
    NoTimeLimit
}

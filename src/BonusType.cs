/// <summary>
/// How a quick bonus acts: at once, or for a time with a cooldown.
/// </summary>
public enum BonusType
{
    InMoment,
    ByTime
}

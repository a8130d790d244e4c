/// <summary>
/// Kind of a check point: the only kind is the point standing in one place.
/// </summary>
public enum CheckPointType
{
    Stationary
}

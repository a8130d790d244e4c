/// <summary>
/// Kind of a check point.
/// </summary>
public enum CheckPointType
{
}

/// <summary>
/// Category of a shop tab.
/// </summary>
public enum CategoryType
{
}

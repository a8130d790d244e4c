/// <summary>
/// Shared string constants holding the tag names Player and Wreck.
/// </summary>
public class TagsData
{
    public const string PlayerTag = "Player";
    public const string WreckTag = "Wreck";
}

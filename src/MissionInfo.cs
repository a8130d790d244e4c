namespace ZaltaVia
{
    /// <summary>
    /// What a story mission is.
    /// </summary>
    public class MissionInfo
    {
    }
}


/// <summary>
/// The story missions.
/// </summary>
public class MissionsManager
{
    public static class MissionType
    {
        /// <summary> Mission 2, the boss's control; its dialogs are mission 1 of MissionsDialogs. </summary>
        public const int BossControl = 1;
    }
}

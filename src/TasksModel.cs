/// <summary>
/// Plain data for one task: text, type, reward, completion and duration.
/// </summary>
public class TasksModel
{
    public int ID;
    public string Description;
    public int Type;
    public int Reward;
    public bool isComplete;
    public int duration;
}

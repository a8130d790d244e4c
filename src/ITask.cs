
/// <summary>
/// A part of a mission that its manager starts, breaks and releases, and whose state it can ask.
/// </summary>
public interface ITask<T>
{
    void TaskStart(T task);
    void TaskBreak();
    int GetState();
    void TaskRelease();
}

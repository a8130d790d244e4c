
/// <summary>
/// A part of a mission that its manager starts, breaks and releases.
/// </summary>
public interface ITask<T>
{
    void TaskStart(T task);
    void TaskBreak();
    void TaskRelease();
}

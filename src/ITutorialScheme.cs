
/// <summary>
/// A tutorial made of steps: set up, started, taken a step on at a time, and ended.
/// </summary>
public interface ITutorialScheme
{
    void InitTutorial();
    void StartTutorial();
    void NextStep();
    void EndTutorial();
}

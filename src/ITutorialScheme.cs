
/// <summary>
/// A tutorial made of steps.
/// </summary>
public interface ITutorialScheme
{
}

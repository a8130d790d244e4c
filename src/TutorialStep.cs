using System;

/// <summary>
/// A step of the building tutorial: the element it highlights and how.
/// </summary>
[Serializable]
public class TutorialStep
{
    public TutorialElement HighlightedElement;
    public SelfAnimCanvas.TypeAnimation ElementAnimationType;
}

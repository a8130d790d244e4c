using System;

/// <summary>
/// A traffic rule of a lane.
/// </summary>
[Serializable]
public class Rule
{
}

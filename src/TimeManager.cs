/*
 * Passes Unity's frame times, scaled and unscaled, the frame rate and the time scale through one
 * place.
 */
using UnityEngine;

/// <summary>
/// The game's times, scaled and unscaled, and the time scale.
/// </summary>
public static class TimeManager
{
    public static float TimeDeltaTime { get { return Time.deltaTime; } }
    /// <summary>
    /// With the time scale at 0, deltaTime is 0, so this gives 0 instead of dividing by zero.
    /// </summary>
    public static float InverseTimeDeltaTime { get { return Time.deltaTime > 0f ? 1f / Time.deltaTime : 0f; } }
    public static float UnscaledDeltaTime { get { return Time.unscaledDeltaTime; } }
    public static float TimeUnscaleTime { get { return Time.unscaledTime; } }
    /// <summary>
    /// Uses unscaled time so a pause keeps the count; a 0.02 s frame gives 50.
    /// </summary>
    public static int FPS { get { return Time.unscaledDeltaTime > 0f ? Mathf.RoundToInt(1f / Time.unscaledDeltaTime) : 0; } }

    public static void SetScaleTime(float scale)
    {
        Time.timeScale = scale;
    }
}

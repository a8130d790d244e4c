using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: one-shot clips at a place, and the audio sources scripts register,
/// which play at the player's sound or music volume.
/// </summary>
public static class AudioController
{
    private static int countSources;

    public static void PlaySoundAtPosition(AudioClip clip, Vector3 pos, int priority = 0, float volume = 1f, float pitch = 1f)
    {
        throw new NotImplementedException();
    }

    /// <summary> Returns the source's id, its number among the registered ones. </summary>
    public static int RegisterSource(AudioSource source, bool isMusic)
    {
        source.volume = isMusic ? GLOBAL_STATIC_INFO.PD.Music : GLOBAL_STATIC_INFO.PD.Sound;
        return countSources++;
    }
}

using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: one-shot clips at a place, and the audio sources scripts register.
/// </summary>
public static class AudioController
{
    public static void PlaySoundAtPosition(AudioClip clip, Vector3 pos, int priority = 0, float volume = 1f, float pitch = 1f)
    {
        throw new NotImplementedException();
    }

    public static int RegisterSource(AudioSource source, bool isMusic)
    {
        throw new NotImplementedException();
    }
}

using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: one-shot clips at a place, and the audio sources scripts register.
/// </summary>
public static class AudioController
{
    /// <summary>
    /// Plays the clip once from an object at the position, at the sound setting's volume; the
    /// object goes when the clip ends. A negative distance keeps the source's own.
    /// </summary>
    public static void PlaySoundAtPosition(AudioClip clip, Vector3 pos, int priority = 0, float volume = 1f, float maxDistance = -1f)
    {
        var go = new GameObject("One shot audio");
        go.transform.position = pos;
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.priority = priority;
        source.volume = volume * GLOBAL_STATIC_INFO.PD.Sound;
        if (maxDistance > 0f)
            source.maxDistance = maxDistance;
        source.Play();
        UnityEngine.Object.Destroy(go, clip.length);
    }

    public static int RegisterSource(AudioSource source, bool isMusic)
    {
        throw new NotImplementedException();
    }
}

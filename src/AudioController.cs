using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: one-shot clips at a place, and the audio sources scripts register,
/// which play at the player's sound or music volume.
/// </summary>
public static class AudioController
{
    private static int countSources;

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

    /// <summary> Returns the source's id, its number among the registered ones. </summary>
    public static int RegisterSource(AudioSource source, bool isMusic)
    {
        source.volume = isMusic ? GLOBAL_STATIC_INFO.PD.Music : GLOBAL_STATIC_INFO.PD.Sound;
        return countSources++;
    }
}

using UnityEngine;

/// <summary>
/// A voice clip of a dialog line: the clip loaded from its Resources path, the pause before the
/// next clip (the clip's length unless given), and whether the next clip starts with it instead.
/// </summary>
public class RecordDialogAudio
{
    public AudioClip audio;
    public float time;
    public bool isNotPausing;

    public RecordDialogAudio(string path) : this(path, false)
    {
    }

    public RecordDialogAudio(string path, float time)
    {
        audio = Resources.Load<AudioClip>(path);
        this.time = time;
    }

    public RecordDialogAudio(string path, bool isNotPausing)
    {
        audio = Resources.Load<AudioClip>(path);
        time = audio.length;
        this.isNotPausing = isNotPausing;
    }
}

using System;
using UnityEngine;

/// <summary>
/// A voice clip of a dialog line: its path, its time, and whether it plays through a pause.
/// </summary>
public class RecordDialogAudio
{
    public AudioClip audio;
    public float time;
    public bool isNotPausing;

    public RecordDialogAudio(string path)
    {
        throw new NotImplementedException();
    }

    public RecordDialogAudio(string path, float time)
    {
        throw new NotImplementedException();
    }

    public RecordDialogAudio(string path, bool isNotPausing)
    {
        throw new NotImplementedException();
    }
}

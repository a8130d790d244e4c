using System.Collections;
using UnityEngine;

/// <summary>
/// Plays one looping animation of a sprite chosen by TA, as SelfAnimCanvas does on the canvas:
/// ShrinkEnlarge ping-pongs the scale between 0.8 and 1.2 of the scale it started with, on real
/// time, while Loop is set.
/// </summary>
public class SpriteAnimations : MonoBehaviour
{
    public enum TypeAnimation { No, ShrinkEnlarge }

    public TypeAnimation TA;
    public bool Loop;
    public bool PlayOnEnable;

    bool isPlaying;
    Vector3 startScale;

    void OnEnable()
    {
        if (PlayOnEnable)
        {
            // Restarting makes a re-enable always begin from the first frame.
            if (isPlaying)
                StopAnim();
            PlayAnim();
        }
    }

    void OnDisable()
    {
        if (isPlaying)
            StopAnim();
    }

    public void PlayAnim()
    {
        if (TA == TypeAnimation.ShrinkEnlarge)
            StartCoroutine("ShrinkEnlarge");
        isPlaying = true;
    }

    public void StopAnim()
    {
        if (TA == TypeAnimation.ShrinkEnlarge && isPlaying)
        {
            StopCoroutine("ShrinkEnlarge");
            transform.localScale = startScale;
        }
        isPlaying = false;
    }

    IEnumerator ShrinkEnlarge()
    {
        startScale = transform.localScale;
        while (Loop)
        {
            transform.localScale = startScale * (0.8f + Mathf.PingPong(Time.realtimeSinceStartup, 0.4f));
            yield return null;
        }
        transform.localScale = startScale;
    }
}

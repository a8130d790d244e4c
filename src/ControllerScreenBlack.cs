/*
 * Fades a full-screen Image to black, back to clear, or both, running one fade at a time and
 * calling an optional action when it ends. state marks what is running (0 idle, 1 showing, 2
 * hiding). Default stops the coroutine, leaves the image at its default color only after a show,
 * and runs OnEnd and then the action.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ControllerScreenBlack : MonoBehaviour
{
    System.Action CallBack;
    public static ControllerScreenBlack Instance;
    public Image Image;
    Color defColor;
    float _time;
    Coroutine current;
    int state;

    /// <summary>
    /// Each fade step waits for the end of a frame.
    /// </summary>
    YieldInstruction yi2 = new WaitForEndOfFrame();

    void Awake()
    {
        Instance = this;
        defColor = Image.color;
        Image.enabled = false;
    }

    void OnBegin()
    {

    }

    void OnEnd()
    {
        if (WreckedCarsController.I != null) WreckedCarsController.I.Clear();
    }

    IEnumerator SetBlackScreen()
    {
        OnBegin();
        Image.enabled = true;
        Color alpha = defColor;
        alpha.a = 0;
        Image.color = alpha;
        Image.enabled = true;
        // Alpha rises by 1/_time per second of TimeManager.TimeDeltaTime, so a _time of 2 gives a
        // 2-second fade.
        float step = (1f / _time);
        while (alpha.a < 1f)
        {
            alpha.a += step * TimeManager.TimeDeltaTime;
            Image.color = alpha;
            yield return yi2;
        }
        Default();
    }

    IEnumerator UnSetBlackScreen()
    {
        OnBegin();
        Image.enabled = true;
        Color alpha = defColor;
        Image.color = alpha;

        float step = (1f / _time);
        while (alpha.a > 0)
        {
            alpha.a -= step * TimeManager.TimeDeltaTime;
            Image.color = alpha;
            yield return yi2;
        }
        Default();
    }

    IEnumerator ShowAndHideBlackScreen()
    {
        OnBegin();
        Color alpha = defColor;
        alpha.a = 0;
        Image.color = alpha;
        Image.enabled = true;
        // Each half takes half the time, so with time 2 the fade in and the fade out last 1 second
        // each.
        float partTime = _time * 0.5f;
        float step = (1f / partTime);
        while (alpha.a < 1f)
        {
            alpha.a += step * TimeManager.TimeDeltaTime;
            Image.color = alpha;
            yield return yi2;
        }
        alpha.a = 1;
        Image.color = alpha;

        // Switching to state 2 makes Default leave the image disabled when the fade out ends.
        state = 2;
        while (alpha.a > 0)
        {
            alpha.a -= step * TimeManager.TimeDeltaTime;
            Image.color = alpha;
            yield return yi2;
        }
        Default();
    }

    void Default()
    {
        if (current != null) StopCoroutine(current);
        Image.enabled = (state == 1);
        if (state == 1) Image.color = defColor;
        state = 0;
        OnEnd();
        if (CallBack != null) CallBack();
    }

    void PlayState(int newState, float time, bool force, IEnumerator cor, System.Action act)
    {
        // Without force, a call made while a fade runs is ignored and its action never runs.
        if (force && state != 0)
        {
            Default();
        }

        if (state == 0)
        {
            CallBack = act;
            state = newState;
            // A time of zero or less (the default is -1) skips the fade and Default applies the
            // end state at once, so Show(-1) turns the image on at its default color immediately.
            if (time > 0)
            {
                _time = time;
                current = StartCoroutine(cor);
            }
            else
            {
                Default();
            }
        }
        
    }

    public void Show(float time = -1, System.Action action = null, bool forceOffLast = false)
    {
        PlayState(1, time, forceOffLast, SetBlackScreen(), action);
    }

    public void Hide(float time = -1, System.Action action = null, bool forceOffLast = false)
    {
        PlayState(2, time, forceOffLast, UnSetBlackScreen(), action);
    }

    public void ShowAndHide(float time, System.Action action = null, bool forceOffLast = false)
    {
        PlayState(1, time, forceOffLast, ShowAndHideBlackScreen(), action);
    }
}

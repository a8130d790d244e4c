/*
 * Hint popup that writes a text into its child Text and shows itself, reporting every show and
 * hide through Activity.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HintPanel : MonoBehaviour
{
    Text HintText;
    public event Action<bool> Activity;
    public void Active(bool status)
    {
        gameObject.SetActive(status);
    }
    // Use this for initialization
    public void Init ()
    {
        HintText = GetComponentInChildren<Text>();
    }
    public void SetText(string text)
    {
        HintText.text = text;
        Active(true);
    }

    private void OnEnable()
    {
        if (Activity != null)
            Activity(true);
    }
    private void OnDisable()
    {
        if (Activity != null)
            Activity(false);
    }
}

using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The big dialog panel with its skip button.
/// </summary>
[Serializable]
public class UIPanelMacroDialog
{
    public GameObject Panel;
    public Text Text;
    public UIPointerDownUpElements SkipButton;

    public void Active(bool state)
    {
        Panel.SetActive(state);
    }
}

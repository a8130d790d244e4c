using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The small dialog panel.
/// </summary>
[Serializable]
public class UIPanelMiniDialog
{
    public GameObject Panel;
    public Text Text;

    public void Active(bool state)
    {
        Panel.SetActive(state);
    }
}

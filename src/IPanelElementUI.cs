using System;
using UnityEngine;

/// <summary>
/// Base of the panels that are shown and hidden as a whole.
/// </summary>
public class IPanelElementUI : MonoBehaviour
{
    protected int isActive;

    public void Active(bool state)
    {
        throw new NotImplementedException();
    }
}

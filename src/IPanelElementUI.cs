using UnityEngine;

/// <summary>
/// Base of the panels that are shown and hidden as a whole; isActive is 1 while shown.
/// </summary>
public class IPanelElementUI : MonoBehaviour
{
    protected int isActive;

    public void Active(bool state)
    {
        isActive = state ? 1 : 0;
        gameObject.SetActive(state);
    }
}

using UnityEngine;

/// <summary>
/// The entry prompt of a building.
/// </summary>
public class EnterToBuildingPanelUI : MonoBehaviour
{
    public void Active(bool state)
    {
        gameObject.SetActive(state);
    }
}

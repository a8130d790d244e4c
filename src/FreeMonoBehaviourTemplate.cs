using UnityEngine;

/// <summary>
/// Base of the HUD parts that the game starts, enables and disables.
/// </summary>
public abstract class FreeMonoBehaviourTemplate : MonoBehaviour
{
    public abstract void InitStart();
    public abstract void SetEnable();
    public abstract void SetDisable();
}

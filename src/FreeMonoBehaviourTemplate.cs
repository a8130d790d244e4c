using UnityEngine;

/// <summary>
/// Base of the HUD parts that the game starts, enables and disables: InitStart runs once at Start,
/// SetEnable each time the part is enabled again after that, SetDisable each time it is disabled.
/// </summary>
public abstract class FreeMonoBehaviourTemplate : MonoBehaviour
{
    private bool isInit;

    public abstract void InitStart();
    public abstract void SetEnable();
    public abstract void SetDisable();

    void Start()
    {
        isInit = true;
        InitStart();
    }

    void OnEnable()
    {
        if (isInit)
            SetEnable();
    }

    void OnDisable()
    {
        SetDisable();
    }
}

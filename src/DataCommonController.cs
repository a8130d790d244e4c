using UnityEngine;

/// <summary>
/// Component with an empty Awake; it has no behaviour.
/// </summary>
public class DataCommonController : MonoBehaviour
{
    void Awake()
    {

    }
}

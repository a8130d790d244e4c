using UnityEngine;

/// <summary>
/// Component with an empty Awake; it has no behaviour yet.
/// </summary>
public class DataCommonController : MonoBehaviour
{
    void Awake()
    {

    }
}

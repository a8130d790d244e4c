using UnityEngine;

/// <summary>
/// Controls the bands of the level.
/// </summary>
public class BandsController : MonoBehaviour
{
    public static BandsController Instance;

    void Awake()
    {
        Instance = this;
    }
}

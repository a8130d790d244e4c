using UnityEngine;

/// <summary>
/// The game's HUD root: views made while playing, such as the taken money, are put under it.
/// </summary>
public class GameMenu : MonoBehaviour
{
    public static GameMenu Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary> The view keeps its place on the screen. </summary>
    public void SetParentTakenMoneyView(Transform view)
    {
        view.SetParent(transform, true);
    }
}

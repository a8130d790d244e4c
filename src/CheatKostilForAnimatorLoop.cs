using UnityEngine;

/// <summary>
/// Restarts an animator's looping state when it is left: Begin plays it again from its start.
/// </summary>
[RequireComponent(typeof(Animator))]
public class CheatKostilForAnimatorLoop : MonoBehaviour
{
    public string StateName;
    public int Layer;

    public void Begin()
    {
        GetComponent<Animator>().Play(StateName, Layer, 0f);
    }
}

using UnityEngine;

/// <summary>
/// A cover point of the hallway shootout: where the hero stands in cover (selfTransform), the
/// covers a swipe right or left leads to, the camera's place for it, the kind of cover, and the
/// highlight that shows the point can be reached.
/// </summary>
public class HallwayCoverPoint : MonoBehaviour
{
    public HallwayCoverPoint RightNode;
    public HallwayCoverPoint LeftNode;
    public Transform selfTransform;
    public Transform CameraPointTransform;
    public int type;
    public GameObject Highlight;

    void Awake()
    {
        selfTransform = transform;
    }

    public void ActivateHighlight()
    {
        Highlight.SetActive(true);
    }

    public void DeactivateHighlight()
    {
        Highlight.SetActive(false);
    }
}

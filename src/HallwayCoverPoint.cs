using System;
using UnityEngine;

/// <summary>
/// A cover point of the hallway shootout, with its neighbours.
/// </summary>
public class HallwayCoverPoint : MonoBehaviour
{
    public HallwayCoverPoint RightNode;
    public HallwayCoverPoint LeftNode;
    public Transform selfTransform;
    public Transform CameraPointTransform;
    public int type;

    public void DeactivateHighlight()
    {
        throw new NotImplementedException();
    }
}

/*
 * Spins the object about its y axis by a fixed angle every frame, so the speed depends on frame
 * rate.
 */
using UnityEngine;

public class MenuCameraRotator : MonoBehaviour
{
    public float RotationAmount;
    private Vector3 RotationVector;

    void Awake()
    {
        // Built once here, so later changes to RotationAmount have no effect.
        RotationVector = new Vector3(0f, RotationAmount, 0f);
    }

    void Update ()
    {
        transform.Rotate(RotationVector);
	}
}

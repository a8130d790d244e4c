/*
 * Scrolls the assigned material's texture vertically each physics step, adding the fixed timestep
 * to the y offset and resetting it to zero once it exceeds 1.
 */
using UnityEngine;

public class MaterialMove : MonoBehaviour {

    public Material arrow;

    // Use this for initialization
    void Start()
    {
        arrow.mainTextureOffset = new Vector2(0f, 0f);
    }

    void FixedUpdate()
    {
        if (arrow.mainTextureOffset.y > 1)
        {
            arrow.mainTextureOffset = new Vector2(0f, 0f);
        }
        else
        {
            arrow.mainTextureOffset = new Vector2(0f, (arrow.mainTextureOffset.y + Time.fixedDeltaTime));
        }
        
    }
}

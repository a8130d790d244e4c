/*
 * Scrolls this renderer's own material vertically each physics step, resetting the y offset to
 * zero after it exceeds 1.
 */
using UnityEngine;

public class MoveYhisMaterial : MonoBehaviour {
    private Material arrow;

    void Start()
    {
        // Renderer.material returns a per-renderer instance, so other objects sharing the material
        // do not scroll.
        arrow = GetComponent<Renderer>().material;
        arrow.mainTextureOffset = new Vector2(0f, 0f);
    }

    void FixedUpdate()
    {
        if (arrow.mainTextureOffset.y > 1)
            arrow.mainTextureOffset = new Vector2(0f, 0f);
        else
            arrow.mainTextureOffset = new Vector2(0f, (arrow.mainTextureOffset.y + Time.fixedDeltaTime));
    }
}

/*
 * Gives the camera a new 256×256 render texture with a 24-bit depth buffer, shows it in Img, then
 * removes this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCameraCreateRT : MonoBehaviour
{
	public RawImage Img;

	void Awake () 
	{
		RenderTexture rt = new RenderTexture (256, 256, 24);
		GetComponent<Camera> ().targetTexture = rt;
		Img.texture = rt;

		Destroy(this);
	}
}

using UnityEngine;

/// <summary>
/// The camera that shows the model of the shop's current item in its model place.
/// </summary>
public class CameraViewModel : MonoBehaviour
{
    public static CameraViewModel I;

    public Transform ModelPlace;

    void Awake()
    {
        I = this;
    }

    public void SetRenderTexture(RenderTexture rt)
    {
        GetComponent<Camera>().targetTexture = rt;
    }

    /// <summary>
    /// Shows the model, turning the camera on.
    /// </summary>
    public void Set(GameObject model)
    {
        Active(true);
        model.transform.SetParent(ModelPlace, false);
        model.transform.localPosition = Vector3.zero;
    }

    public void Active(bool state)
    {
        gameObject.SetActive(state);
    }
}

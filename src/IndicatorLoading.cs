/*
 * Spinner shown or hidden through GoLoading. It turns 180 degrees per unscaled second, so a zero
 * time scale does not stop it.
 */
using UnityEngine;

public class IndicatorLoading : MonoBehaviour
{
    bool goLoading;
    public bool GoLoading
    {
        set
        {
            goLoading = value;
            gameObject.SetActive(goLoading);
        }
    }
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0f, 0f, 180f * Time.unscaledDeltaTime);
    }
}

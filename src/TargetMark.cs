/*
 * Marker that starts hidden. SetMark parents it five units above a target and shows it; Clear
 * unparents and hides it.
 */
using UnityEngine;

public class TargetMark : MonoBehaviour
{
    void Start()
    {
        Clear();
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void SetMark(GameObject target)
    {
        gameObject.SetActive(true);
        transform.SetParent(target.transform);
        transform.localPosition = new Vector3(0f, 5f, 0f);
    }

    public void Clear()
    {
        transform.SetParent(null);
        gameObject.SetActive(false);
    }
}

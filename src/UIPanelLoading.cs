using System.Collections;
using UnityEngine;

/// <summary>
/// Loading panel: shown while the scene loads, it lets the scene activate when loading allows it.
/// </summary>
public class UIPanelLoading : MonoBehaviour
{
    public void StartLoading(AsyncOperation operation, bool allowSceneActivation, bool hideOnDone)
    {
        gameObject.SetActive(true);
        operation.allowSceneActivation = allowSceneActivation;
        StartCoroutine(WaitLoading(operation, hideOnDone));
    }

    IEnumerator WaitLoading(AsyncOperation operation, bool hideOnDone)
    {
        yield return operation;
        if (hideOnDone) gameObject.SetActive(false);
    }
}

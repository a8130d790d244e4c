/*
 * Start queues its own GameObject for destruction, then caches the Text; until then Update writes
 * TimeManager.FPS into it as "N FPS".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// DEPRECATED INFO
/// </summary>
[RequireComponent(typeof(Text))]
public class FPSCounter : MonoBehaviour
{
    private Text m_GuiText;

    void Start()
    {
        Destroy (gameObject);
        m_GuiText = GetComponent<Text>();
    }

    private void Update()
    {
        m_GuiText.text = string.Format("{0} FPS", TimeManager.FPS);
    }
}

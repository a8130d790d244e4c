/*
 * Once enabled, sets the sibling Text to the first or second of two serialized strings, chosen by
 * GLOBAL_STATIC_INFO.RUL, then removes this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageText : MonoBehaviour
{
    [SerializeField]
    private string[] RuEn;

    private void OnEnable()
    {
        if (RuEn.Length != 2)
        {
            Debug.LogError("TextLocation error: RuEn is null");
        }
        else
        {
            var text = GetComponent<Text>();
            text.text = GLOBAL_STATIC_INFO.RUL ? RuEn[0] : RuEn[1];
        }
        // Removed even when the array is malformed, so the text is set at most once.
        Destroy(this);
    }
}

/*
 * Shows or hides this component's own GameObject as a message panel; SetParameters sets the panel
 * text and then shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDeepPauseMessage : MonoBehaviour
{
    [Header("UI")]
    public Text PanelText;
    public GameObject PanelObject;

    public UIPointerDownUpElements Button;

    #region private

    private bool __isInit;
    private bool isActive;
    #endregion

    public void Active(bool state)
    {
        // The first call always applies its state because __isInit starts false; later calls with
        // an unchanged state return early.
        if (isActive == state && __isInit)
        {
            return;
        }

        __isInit = true;

        isActive = state;
        gameObject.SetActive(state);
    }

    public void SetParameters(string panelText)
    {
        PanelText.text = panelText;
        Active(true);
    }
}

/*
 * Keeps one tab open at a time. Each TabButton reports its clicks to CheckPanels, which closes
 * every other tab. The first tab opens whenever this object is enabled. Back is shown only while a
 * tab other than the first is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabButtonsControl : IPanelElementUI
{
    [Header("Buttons")]
    public TabButton[] TabButtons;

    TabButton tmpBtn;

    public Image Back;

    int count = 0;

    void Awake () {
        Signing();
    }

    void OnEnable()
    {
        // count stays zero until Awake has subscribed the buttons, or when the array is empty.
        if (count == 0) return;

        TabButtons[0].OnClick();
        // Disabled explicitly because OnClick returns early when tab 0 is already open, and then
        // CheckPanels never runs.
        Back.enabled = false;
    }

    void Signing()
    {
        count = TabButtons.Length;
        for (int i = 0; i < count; i++)
        {
            TabButtons[i].ButtonPressed += CheckPanels;            
        }
    }

    public void OnClickButtonReload()
    {
        GameController.Instance.RESTART();
    }

    void CheckPanels(TabButton sender)
    {
        for (int i = 0; i < count; i++)
        {
            tmpBtn = TabButtons[i];
            if (sender != tmpBtn)
            {
                tmpBtn.ClosePanel();
            }
            else
            {
                Back.enabled = i == 0 ? false : true;
            }            
        }
    }
}

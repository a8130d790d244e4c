/*
 * Makes a tab that opens its panel on click and reports the click through ButtonPressed, so a
 * group can close the other tabs. Init is idempotent and runs lazily, so OnClick or ClosePanel
 * work even before Awake. The sprite always follows the on/off state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;

public class TabButton : MonoBehaviour, IPointerClickHandler
{
    public Action<TabButton> ButtonPressed;

    Image ButtonImage;

    public GameObject Panel;
    public Sprite SpriteON;
    public Sprite SpriteOff;

    bool state = false;
    bool init = false;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        Init();
    }

    public void Init()
    {
        if (!init)
        {
            init = true;

            ButtonImage = GetComponent<Image>();
            ButtonImage.sprite = state ? SpriteON : SpriteOff;

            if (Panel != null)
            {
                // Every tab starts closed, and the group opens the one it needs.
                Panel.SetActive(false);
            }            
        }
    }

    public void OnClick()
    {
        // Clicking a tab that is already open does nothing, so ButtonPressed fires only on a real
        // change.
        if (state) return;
        if (!init) Init();

        state = true;

        if (Panel != null)
        {
            Panel.SetActive(true);
        }

        // Listeners run before the sprite update, while this tab's state is already true.
        if (ButtonPressed != null)
        {            
            ButtonPressed(this);
        }

        ButtonImage.sprite = state ? SpriteON : SpriteOff;
    }

    public void ClosePanel()
    {
        // Closing a tab that is already closed does nothing.
        if (!state) return;
        if (!init) Init();

        state = false;

        if (Panel != null)
        {
            Panel.SetActive(false);
        }

        ButtonImage.sprite = state ? SpriteON : SpriteOff;

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }
}

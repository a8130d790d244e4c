/*
 * Button that switches to ClickedSprite when clicked and passes itself to ActivateEvent listeners;
 * SetForeground(false) puts the default sprite back.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SelectElementByClick : MonoBehaviour
{
    public Button SelfButton;
    public Sprite ClickedSprite, DefaultSprite;

    public event UnityAction<SelectElementByClick> ActivateEvent;

    void Awake()
    {
        if (!SelfButton)
            SelfButton = GetComponent<Button>();
        if (SelfButton)
        {
            // When no default sprite is assigned, the button's current sprite becomes the default.
            if(!DefaultSprite)
                DefaultSprite = SelfButton.image.sprite;

            SetForeground(false);
            SelfButton.onClick.AddListener(ActivateForeground);
        }

    }
    void ActivateForeground()
    {
        // Listeners run before this element switches its own sprite.
        if (ActivateEvent != null)
            ActivateEvent(this);
        SetForeground(true);
    }
    public void SetForeground(bool active)
    {
        // Without a ClickedSprite the sprite never changes.
        if (SelfButton && ClickedSprite)
        {
            if (active)
                SelfButton.image.sprite = ClickedSprite;
            else SelfButton.image.sprite = DefaultSprite;
        }
    }
}

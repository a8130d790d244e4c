using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A set of elements that report being pressed and released, by their index: a finger down on a
/// clickable element raises Callback(id, true) and shows its on sprite, the finger up raises
/// Callback(id, false) and shows its off sprite again.
/// </summary>
public class UIPointerDownUpElements : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [Serializable]
    public class Element
    {
        public Image Image;
        public Sprite Off;
        public Sprite On;
        public bool Clickable = true;
    }

    public Element[] Elements;
    public event Action<int, bool> Callback;

    private int pressed = -1;

    public void OnPointerDown(PointerEventData eventData)
    {
        int id = IndexOf(eventData.pointerEnter != null ? eventData.pointerEnter : eventData.pointerPress);
        // A hidden image takes no touch, as it is no raycast target; nor does a locked (disabled) button.
        if (id < 0 || !Elements[id].Clickable || !Elements[id].Image.enabled || Locked(Elements[id].Image))
            return;
        pressed = id;
        ShowSprite(id);
        if (Callback != null)
            Callback(id, true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // The release goes to the element the press went to, wherever the finger is lifted.
        int id = pressed;
        if (id < 0)
            return;
        pressed = -1;
        ShowSprite(id);
        if (Callback != null)
            Callback(id, false);
    }

    /// <summary>
    /// Hidden while pressed (a cutscene hides the HUD), the set never hears the finger lifted, so it
    /// lets the pressed element go itself.
    /// </summary>
    void OnDisable()
    {
        OnPointerUp(null);
    }

    static bool Locked(Image image)
    {
        Button button = image.GetComponent<Button>();
        return button != null && !button.enabled;
    }

    /// <summary> The element whose image is the object or one of its parents; -1 for none. </summary>
    int IndexOf(GameObject go)
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
            for (int i = 0; i < Elements.Length; i++)
                if (Elements[i].Image != null && Elements[i].Image.transform == t)
                    return i;
        return -1;
    }

    void ShowSprite(int id)
    {
        Element e = Elements[id];
        Sprite s = pressed == id && e.On != null ? e.On : e.Off;
        if (s != null)
            e.Image.sprite = s;
    }

    public void ActiveClickable(int id, bool state)
    {
        Elements[id].Clickable = state;
    }

    public void ActiveClickable(Clickables id, bool state)
    {
        ActiveClickable((int)id, state);
    }

    /// <summary> Shows or hides every element. </summary>
    public void ActiveAll(bool state)
    {
        for (int i = 0; i < Elements.Length; i++)
            Elements[i].Image.gameObject.SetActive(state);
    }

    /// <summary> Sets the sprite an element shows at rest, for every element. </summary>
    public void SetAllTriggerSprite(Sprite sprite)
    {
        for (int i = 0; i < Elements.Length; i++)
            SetTriggerSprite(i, sprite);
    }

    public void SetTriggerSprite(int id, Sprite sprite)
    {
        Elements[id].Off = sprite;
        ShowSprite(id);
    }

    public void SetSprites(int id, Sprite off, Sprite on)
    {
        Elements[id].Off = off;
        Elements[id].On = on;
        ShowSprite(id);
    }

    /// <summary> Shows or hides the element's image. </summary>
    public void ShowVisual(int id, bool state)
    {
        Elements[id].Image.enabled = state;
    }
}

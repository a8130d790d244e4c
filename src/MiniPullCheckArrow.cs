/*
 * Pools UI arrow objects under ParentArrows. Get reuses a free arrow or instantiates the prefab,
 * activates it and records it as used; Return hides it and moves it to the free list. Disabling
 * the component hides every used arrow, and destroying it destroys both lists' arrows.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniPullCheckArrow : MonoBehaviour
{
    [SerializeField]
    RectTransform ParentArrows;
    [SerializeField]
    Vector3 Scale = Vector3.one;

    private List<RectTransform> pullFreeArrows = new List<RectTransform>();
    private List<RectTransform> pullUsedArrows = new List<RectTransform>();


    public RectTransform Get()
    {
        RectTransform temp;
        if (pullFreeArrows.Count == 0)
        {
            // A new arrow is created only when no free one is left, and it is parented and scaled
            // once here.
            GameObject go = Instantiate(GlobalPrefabInfo.Get("CheckPointArrow"));
            temp = go.GetComponent<RectTransform>();
            temp.SetParent(ParentArrows);
            temp.localScale = Scale;
        }
        else
        {
            // Takes the arrow at the front of the free list.
            temp = this.pullFreeArrows[0];
            this.pullFreeArrows.RemoveAt(0);
        }
        temp.gameObject.SetActive(true);
        pullUsedArrows.Add(temp);

        return temp;
    }

    /// <summary>
    /// Return does not check where rt came from; returning the same arrow twice adds it to the free
    /// list twice.
    /// </summary>
    public void Return(RectTransform rt)
    {
        rt.gameObject.SetActive(false);
        pullUsedArrows.Remove(rt);
        this.pullFreeArrows.Add(rt);
    }

    public void ActivityUsedArrows(bool state)
    {
        foreach (RectTransform item in pullUsedArrows)
        {
            // Entries can have been destroyed elsewhere, so Unity's null check skips them.
            if (item != null)
                item.gameObject.SetActive(state);
        }
    }

    public void ClearAll()
    {
        for (int i = 0; i < pullUsedArrows.Count; i++)
        {
            if (pullUsedArrows[i] != null)
                Destroy(pullUsedArrows[i].gameObject);
        }
        for (int i = 0; i < pullFreeArrows.Count; i++)
        {
            if (pullFreeArrows[i] != null)
                Destroy(pullFreeArrows[i].gameObject);
        }
        // Lists are emptied after destroying so a later Get instantiates fresh arrows.
        pullUsedArrows.Clear();
        pullFreeArrows.Clear();
    }

    void OnDisable()
    {
        ActivityUsedArrows(false);
    }

    void OnDestroy()
    {
        ClearAll();
    }
}

/*
 * Panel with a fixed number of slots for instant bonuses and for timed bonuses. SetAllBonuses
 * walks the dictionary, puts each bonus into the next free slot of its kind, links the container's
 * time events to that slot and hides the unused slots. Bonuses beyond the number of slots are
 * skipped. CheckBonuses walks the dictionary in the same order, so slot indexes line up, and marks
 * the slots of unavailable bonuses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBonusesPanel : IPanelElementUI
{
    [Header("Containers")]
    public BonusPanel[] QuickBonusesContainers;
    public BonusPanel[] TimeBonusesContainers;
    [Header("Panel and button")]
    public GameObject BonusesMainPanel;
    [Header("Images for bonus containers")]
    public BonusImages[] BonusImagesDictionary;
    public void OnClickPlusButton(int id, bool state)
    {
        // A true state is ignored.
        if (state) return;
        Active(true);
    }
    public void OnClickCancelButton()
    {
        // закрытие диалога 
        Active(false);
    }
    public void CheckBonuses(Dictionary<int, BonusContainer> bonuses)
    {
        // A null or empty dictionary changes nothing.
        if (bonuses == null || bonuses.Count == 0)
            return;

        int qB = QuickBonusesContainers.Length;
        int tB = TimeBonusesContainers.Length;
        int i = 0;
        int j = 0;

        foreach (var container in bonuses.Values)
        {
            switch (container.bonusType)
            {
                case BonusType.InMoment:
                    // The counter moves on for each bonus of this kind, available or not, which
                    // keeps slot i matched with the slot SetAllBonuses used.
                    if (i < qB)
                    {
                        if (!container.CheckAvailable())
                            QuickBonusesContainers[i].CheckIfAdNoLoaded();
                        i++;
                    }
                    break;
                case BonusType.ByTime:
                    if (j < tB)
                    {
                        if (!container.CheckAvailable())
                            TimeBonusesContainers[j].CheckIfAdNoLoaded();
                        j++;
                    }
                    break;
            }
        }
    }
    // use this method for set bonus info
    public void SetAllBonuses(Dictionary<int, BonusContainer> bonuses)
    {
        int qB = QuickBonusesContainers.Length;
        int tB = TimeBonusesContainers.Length;
        int i = 0;
        int j = 0;

        if (bonuses.Count > 0)
        {
            foreach (var container in bonuses.Values)
            {
                switch (container.bonusType)
                {
                    case BonusType.InMoment:
                        if (i < qB)
                        {
                            QuickBonusesContainers[i].Active(true);
                            QuickBonusesContainers[i].SetPanel(container.Name, container.Numbers, GetBonusImageByType(container.Type), container.mainTime, container.ActivateBonus);
                            container.GetBothTimeEvent += QuickBonusesContainers[i].SetTimeSlider;
                            container.TimeIsOutEvent += QuickBonusesContainers[i].SetStartCondition;
                            i++;
                        }
                        break;
                    case BonusType.ByTime:
                        if (j < tB)
                        {
                            TimeBonusesContainers[j].Active(true);
                            // Timed slots are shown with 0 in place of the container's number.
                            TimeBonusesContainers[j].SetPanel(container.Name, 0, GetBonusImageByType(container.Type), container.mainTime, container.ActivateBonus);
                            container.GetBothTimeEvent += TimeBonusesContainers[j].SetTimeSlider;
                            container.TimeIsOutEvent += TimeBonusesContainers[j].SetStartCondition;
                            j++;
                        }
                        break;
                }
            }
        }
        // For example, the four instant bonuses from BonusesController with three quick slots: the
        // fourth bonus is skipped. With no timed bonuses, every timed slot is hidden.
        if (i < qB)
            for (int k = i; k < qB; k++)
            {
                QuickBonusesContainers[k].Active(false);
            }
        if (j < tB)
            for (int k = j; k < tB; k++)
            {
                TimeBonusesContainers[k].Active(false);
            }
    }
    /// <summary>
    /// Linear search in which the first matching entry wins. No match returns null, so the slot
    /// gets no sprite.
    /// </summary>
    Sprite GetBonusImageByType(GiftType gt)
    {
        for (int i = 0; i < BonusImagesDictionary.Length; i++)
        {
            if (BonusImagesDictionary[i].Type == gt)
                return BonusImagesDictionary[i].GiftSprite;
        }
        return null;
    }
}

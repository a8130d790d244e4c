/*
 * Runs a step-by-step tutorial over a building panel, which starts when the player enters through
 * the home door and confirms the house panel. Entering opens that panel and subscribes to its
 * apply and cancel events. Applying collects every button under the building panel and starts at
 * step zero. Each step highlights one element, disables the other collected buttons, and sets
 * NextStep as that element's callback, so using the element advances the tutorial. After the last
 * step the door subscription is dropped and all collected buttons are re-enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildingTutorial : MonoBehaviour, ITutorialScheme {

    [Header("Tutorial steps:")]
    public TutorialStep[] StepsForTutorial;

    [HideInInspector]
    public List<Button> LockedObjects;

    [Header("Objects:")]
    public TriggerMapElement HomeDoor;
    public GameObject BuildingPanelUI;

    public HintPanel PanelForHints;

    private int current;
    private bool isTutorialCompleted;

    private bool isRussian;

    private void Start()
    {
        InitTutorial();
    }

    public void InitTutorial()
    {
        isRussian = GLOBAL_STATIC_INFO.RUL;
        if (HomeDoor)
        {
            HomeDoor.Enter += AddEvents;
        }
    }

    public void NextStep()
    {
        // The current element is un-highlighted and its callback removed before advancing, so it
        // cannot call NextStep again.
        StepsForTutorial[current].HighlightedElement.SetForeground(false, SelfAnimCanvas.TypeAnimation.SwipeImage);
        StepsForTutorial[current].HighlightedElement.RemoveCallback(NextStep);
        current++;

        if (current >= StepsForTutorial.Length)
        {
            EndTutorial();
            return;
        }

        SetCurrentStep();
    }

    private void SetCurrentStep()
    {
        StepsForTutorial[current].HighlightedElement.SetCallback(NextStep);
        StepsForTutorial[current].HighlightedElement.SetForeground(true, StepsForTutorial[current].ElementAnimationType);

        LockButtons(StepsForTutorial[current].HighlightedElement.SelfButton);
    }

    private void LockButtons(Button unlockedButton, bool unlockAll = false)
    {
        if (LockedObjects.Count > 0)
        {
            foreach (var btn in LockedObjects)
            {
                // Buttons destroyed since they were collected are skipped.
                if (btn)
                {
                    bool unlocked;
                    if (unlockAll)
                    {
                        unlocked = true;
                    }
                    else
                    {
                        // With a null button every collected button is disabled; otherwise only
                        // the matching one stays enabled.
                        unlocked = unlockedButton ? btn.Equals(unlockedButton) : false;
                    }
                    btn.enabled = unlocked;
                }
            }
        }
    }

    private void AddEvents()
    {
        if (EnterToHousePanel.Instance)
        {
            EnterToHousePanel.Instance.OpenPanel(HomeDoor.Type, HomeDoor.ID);
            // Both apply and cancel lead to DeleteEvents, so the handlers attached here are
            // removed whichever way the panel closes.
            EnterToHousePanel.Instance.ApplyHousePanelEvent += StartTutorial;
            EnterToHousePanel.Instance.CancelHousePanelEvent += DeleteEvents;
        }
    }

    private void DeleteEvents()
    {
        if (EnterToHousePanel.Instance)
        {
            EnterToHousePanel.Instance.ApplyHousePanelEvent -= StartTutorial;
            EnterToHousePanel.Instance.CancelHousePanelEvent -= DeleteEvents;
        }
    }

    public void StartTutorial()
    {
        DeleteEvents();
        // After completion the apply handlers are still removed, but no steps are set up.
        if (!isTutorialCompleted)
        {
            if (BuildingPanelUI)
            {
                LockedObjects = new List<Button>();
                var btns = BuildingPanelUI.GetComponentsInChildren<Button>();
                for (int i = 0; i < btns.Length; i++)
                {
                    LockedObjects.Add(btns[i]);
                }
            }

            current = 0;
            SetCurrentStep();
        }
    }

    public void EndTutorial()
    {
        isTutorialCompleted = true;
        if (HomeDoor)
        {
            HomeDoor.Enter -= AddEvents;
        }

        // With unlockAll set, the null button is ignored and every collected button is re-enabled.
        LockButtons(null, true);
    }
}

/*
 * Tutorial highlight that takes its Button, SelectElementByClick and TutorialAnimations from the
 * same object when they are not assigned, and starts with the animation stopped.
 * SetForeground(true) sets both timings to 0.5 and the chosen animation type, then plays it; false
 * stops it. SetCallback and RemoveCallback add and remove button click listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TutorialElement : MonoBehaviour
{
    [Header("TutorialElement objects:")]
    public Button SelfButton;
    public TutorialAnimations AnimatedComponent;
    public SelectElementByClick ButtonElement;


    // Use this for initialization
    void Awake()
    {
        if (!SelfButton)
            SelfButton = GetComponent<Button>();
        if (!ButtonElement)
            ButtonElement = GetComponent<SelectElementByClick>();
        if (!AnimatedComponent)
            AnimatedComponent = GetComponent<TutorialAnimations>();

        SetForeground(false);
    }

    public void SetForeground(bool active, SelfAnimCanvas.TypeAnimation typeAnimation = SelfAnimCanvas.TypeAnimation.SwipeImage)
    {
        if (AnimatedComponent)
        {
            if (active)
            {
                // A fixed 0.5 replaces both timings set in the inspector each time the highlight
                // turns on.
                AnimatedComponent.SpeedPlayAnim = AnimatedComponent.SpeedBetweenAnim = 0.5f;
                AnimatedComponent.TA = typeAnimation;
                if (!AnimatedComponent.enabled)
                    AnimatedComponent.enabled = true;
                // When PlayOnEnable is set, PlayAnim is not called here.
                if (!AnimatedComponent.PlayOnEnable)
                    AnimatedComponent.PlayAnim();
            }
            else
            {
                AnimatedComponent.StopAnim();
            }
        }
    }
    public void SetCallback(UnityAction action)
    {
        // May be called before Awake, so the button is looked up here as well.
        if (!SelfButton)
            SelfButton = GetComponent<Button>();
        if (SelfButton)
        {
            SelfButton.onClick.AddListener(action);
        }
    }

    public void RemoveCallback(UnityAction action)
    {
        if (SelfButton)
        {
            SelfButton.onClick.RemoveListener(action);
        }
    }
}

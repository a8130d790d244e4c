using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel of one quick bonus: its icon, amount and take button, and its cooldown as a slider and
/// minutes:seconds while it runs.
/// </summary>
public class BonusPanel : MonoBehaviour
{
    public Text NameText;
    public Text NumbersText;
    public Image Icon;
    public Button TakeButton;
    public Slider TimeSlider;
    public Text TimeText;

    public void Active(bool state)
    {
        gameObject.SetActive(state);
    }

    /// <summary>
    /// The panel of a bonus that cannot be taken now keeps its button off.
    /// </summary>
    public void CheckIfAdNoLoaded()
    {
        TakeButton.interactable = false;
    }

    public void SetStartCondition()
    {
        TimeSlider.gameObject.SetActive(false);
        TimeText.text = string.Empty;
        TakeButton.interactable = true;
    }

    public void SetTimeSlider(float timeLeft, float mainTime)
    {
        TimeSlider.gameObject.SetActive(true);
        TimeSlider.maxValue = mainTime;
        TimeSlider.value = timeLeft;
        TimeText.text = (int)timeLeft / 60 + ":" + ((int)timeLeft % 60).ToString("00");
        TakeButton.interactable = false;
    }

    /// <summary>
    /// Set once: the take button calls onClick.
    /// </summary>
    public void SetPanel(string name, int numbers, Sprite icon, float time, Action onClick)
    {
        NameText.text = name;
        NumbersText.text = numbers > 0 ? "+" + numbers : numbers.ToString();
        Icon.sprite = icon;
        TimeSlider.maxValue = time;
        TakeButton.onClick.AddListener(() => onClick());
        SetStartCondition();
    }
}

using System;
using UnityEngine;

/// <summary>
/// The panel of one quick bonus: its icon, amount, button and cooldown.
/// </summary>
public class BonusPanel : MonoBehaviour
{
    public void Active(bool state)
    {
        throw new NotImplementedException();
    }

    public void CheckIfAdNoLoaded()
    {
        throw new NotImplementedException();
    }

    public void SetStartCondition()
    {
        throw new NotImplementedException();
    }

    public void SetTimeSlider(float timeLeft, float mainTime)
    {
        throw new NotImplementedException();
    }

    public void SetPanel(string name, int numbers, Sprite icon, float time, Action onClick)
    {
        throw new NotImplementedException();
    }
}

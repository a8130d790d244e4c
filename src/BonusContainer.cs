using System;

/// <summary>
/// A quick bonus: what it gives, how much, and its cooldown. Taking it runs its effect and starts
/// the cooldown, which CheckState counts down a second a call.
/// </summary>
public class BonusContainer
{
    public string Name;
    public int Numbers;
    public GiftType Type;
    public BonusType bonusType;
    public float mainTime;
    public event Action<float, float> GetBothTimeEvent;
    public event Action TimeIsOutEvent;
    private Action onActivate;
    private float timeLeft;

    public BonusContainer(string name, GiftType gift, BonusType type, int value, Action onActivate)
    {
        Name = name;
        Type = gift;
        bonusType = type;
        Numbers = value;
        this.onActivate = onActivate;
    }

    /// <summary>
    /// Does nothing while the cooldown runs.
    /// </summary>
    public void ActivateBonus()
    {
        if (!CheckAvailable())
        {
            return;
        }
        timeLeft = mainTime;
        onActivate();
        if (GetBothTimeEvent != null)
        {
            GetBothTimeEvent(timeLeft, mainTime);
        }
    }

    public bool CheckAvailable()
    {
        return timeLeft <= 0f;
    }

    /// <summary>
    /// Takes a second off the cooldown; true while it still runs. TimeIsOutEvent tells its end.
    /// </summary>
    public bool CheckState()
    {
        if (timeLeft <= 0f)
        {
            return false;
        }
        timeLeft -= 1f;
        if (timeLeft > 0f)
        {
            if (GetBothTimeEvent != null)
            {
                GetBothTimeEvent(timeLeft, mainTime);
            }
            return true;
        }
        if (TimeIsOutEvent != null)
        {
            TimeIsOutEvent();
        }
        return false;
    }

    public void SetTime(int seconds)
    {
        mainTime = seconds;
    }
}

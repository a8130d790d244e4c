using System;

/// <summary>
/// A quick bonus: what it gives, how much, and its cooldown.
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

    public BonusContainer(string name, GiftType gift, BonusType type, int value, Action onActivate)
    {
        Name = name;
        Type = gift;
        bonusType = type;
        Numbers = value;
        this.onActivate = onActivate;
    }

    public void ActivateBonus()
    {
        throw new NotImplementedException();
    }

    public bool CheckAvailable()
    {
        throw new NotImplementedException();
    }

    public bool CheckState()
    {
        throw new NotImplementedException();
    }

    public void SetTime(int seconds)
    {
        throw new NotImplementedException();
    }
}

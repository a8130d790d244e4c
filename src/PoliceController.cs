using System;
using UnityEngine;

/// <summary>
/// The police stars.
/// </summary>
public class PoliceController : MonoBehaviour
{
    public static PoliceController Instance;
    public bool CanAddStars = true;
    public bool freezeStarTimer;
    public event Action<int> ChangeStars;
    private int stars;

    public int Stars
    {
        get { return stars; }
        set { throw new NotImplementedException(); }
    }

    void Awake()
    {
        Instance = this;
    }

    public void SetStarsToZero()
    {
        stars = 0;
        if (ChangeStars != null)
            ChangeStars(stars);
    }

    public void AddCrimeStar(int count)
    {
        throw new NotImplementedException();
    }
}

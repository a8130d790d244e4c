using System;
using UnityEngine;

/// <summary>
/// The police stars. Crimes add crime points, and every CrimeForStar points make a star, up to
/// MaxStars. Without a new crime for StarTime seconds a star goes, unless the timer is frozen.
/// </summary>
public class PoliceController : MonoBehaviour
{
    public static PoliceController Instance;
    public int MaxStars = 5;
    public int CrimeForStar = 10;
    public float StarTime = 30f;
    public bool CanAddStars = true;
    public bool freezeStarTimer;
    public event Action<int> ChangeStars;
    private int stars;
    private int crime;
    private float timer;

    /// <summary> Kept within 0..MaxStars; setting it sets the crime to that many stars' worth. </summary>
    public int Stars
    {
        get { return stars; }
        set
        {
            value = Mathf.Clamp(value, 0, MaxStars);
            crime = value * CrimeForStar;
            timer = 0f;
            if (value != stars)
            {
                stars = value;
                if (ChangeStars != null)
                    ChangeStars(stars);
            }
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (freezeStarTimer || stars == 0)
            return;
        timer += Time.deltaTime;
        if (timer >= StarTime)
            Stars = stars - 1;
    }

    public void SetStarsToZero()
    {
        Stars = 0;
    }

    /// <summary> Adds crime points while CanAddStars; the stars follow the points. </summary>
    public void AddCrimeStar(int count)
    {
        if (!CanAddStars)
            return;
        int points = Mathf.Min(crime + count, MaxStars * CrimeForStar);
        Stars = points / CrimeForStar;
        crime = points;
    }
}

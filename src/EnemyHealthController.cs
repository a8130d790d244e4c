using System;
using UnityEngine;

/// <summary>
/// Shows the health slider of the enemy the player hits.
/// </summary>
public class EnemyHealthController : MonoBehaviour
{
    public static EnemyHealthController Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ViewHealthSlider(float health, Transform target)
    {
        throw new NotImplementedException();
    }
}

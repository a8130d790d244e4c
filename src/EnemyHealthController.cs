using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the health slider of the enemy the player hits, above it, for a while after the hit.
/// </summary>
public class EnemyHealthController : MonoBehaviour
{
    public static EnemyHealthController Instance;
    public Slider HealthSlider;
    public float ShowTime = 2f;
    private Transform target;
    private float timer;

    void Awake()
    {
        Instance = this;
        HealthSlider.gameObject.SetActive(false);
    }

    /// <summary> health is the part of the target's health left, 0..1. </summary>
    public void ViewHealthSlider(float health, Transform target)
    {
        this.target = target;
        timer = ShowTime;
        HealthSlider.value = health;
        HealthSlider.gameObject.SetActive(true);
    }

    void LateUpdate()
    {
        if (target == null || timer <= 0f)
        {
            HealthSlider.gameObject.SetActive(false);
            return;
        }
        timer -= Time.deltaTime;
        HealthSlider.transform.position = FreeLookCam.I.cam.WorldToScreenPoint(target.position + Vector3.up * 2f);
    }
}

/*
 * Saves player data on a timer: once timeChangeData unscaled seconds have passed since the last
 * ResetTimer, Update calls GLOBAL_STATIC_INFO.SavePlayerData unless Stop is set. ResetTimer runs
 * in Start and on each SavePD event, pushing the deadline forward.
 */
using UnityEngine;

public class ControllerSavingInfo : MonoBehaviour {

    public static ControllerSavingInfo I;
    private bool isChange;
    private float tempTime;
    [SerializeField]
    private float timeChangeData = 10;
    public bool Stop
    {
        get
        {
            return stop;
        }

        set
        {
            stop = value;
        }
    }
    bool stop;
    void OnValidate()
    {
        if (timeChangeData < 0) timeChangeData = 10;
    }
    void Awake()
    {
        I = this;
    }
    void Start()
    {
        ResetTimer();
    }

    public static void ResetTimer()
    {
        if (I != null) I.tempTime = Time.unscaledTime + I.timeChangeData;
    }
    void OnEnable()
    {
        GLOBAL_STATIC_INFO.SavePD += ResetTimer;
    }
    void OnDisable()
    {
        GLOBAL_STATIC_INFO.SavePD -= ResetTimer;
    }
    void Update()
    {
        if (!stop)
        {
            // The save is requested again each frame until ResetTimer moves tempTime forward.
            if (tempTime <= Time.unscaledTime)
            {
                GLOBAL_STATIC_INFO.SavePlayerData();
            }
        }
    }
}

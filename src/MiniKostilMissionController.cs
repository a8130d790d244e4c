using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The story missions' common part: marks completed missions in the player data and shows the
/// completed and failed mission panels.
/// </summary>
public class MiniKostilMissionController : MonoBehaviour
{
    public static MiniKostilMissionController I;
    public MissionPanels MissionUI;

    [Serializable]
    public class MissionPanels
    {
        public CompletedPanel Completed;
        public FailedPanel Failed;
    }

    /// <summary>
    /// A panel with its text, shown for ShowTime seconds.
    /// </summary>
    [Serializable]
    public class MissionPanel
    {
        public GameObject Panel;
        public Text Label;
        public float ShowTime = 4f;

        protected void Show(string text)
        {
            Label.text = text;
            I.StartCoroutine(I.ShowPanel(Panel, ShowTime));
        }
    }

    [Serializable]
    public class CompletedPanel : MissionPanel
    {
        public void Set(int money, int ammo)
        {
            Show(GLOBAL_STATIC_INFO.RUL
                ? "Миссия выполнена!\n+" + money + "$\n+" + ammo + " патронов"
                : "Mission complete!\n+" + money + "$\n+" + ammo + " ammo");
        }
    }

    [Serializable]
    public class FailedPanel : MissionPanel
    {
        public void Set(string reason)
        {
            Show((GLOBAL_STATIC_INFO.RUL ? "Миссия провалена\n" : "Mission failed\n") + reason);
        }
    }

    void Awake()
    {
        I = this;
        MissionUI.Completed.Panel.SetActive(false);
        MissionUI.Failed.Panel.SetActive(false);
    }

    IEnumerator ShowPanel(GameObject panel, float time)
    {
        panel.SetActive(true);
        yield return new WaitForSeconds(time);
        panel.SetActive(false);
    }

    /// <summary>
    /// Marks the mission completed in the player data and saves it.
    /// </summary>
    public void COMPLETE_MISSION(int id)
    {
        GLOBAL_STATIC_INFO.PD.CompletedMissions[id] = 1;
        GLOBAL_STATIC_INFO.SavePlayerData();
    }
}

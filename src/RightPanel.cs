/*
 * Shows one sub-panel at a time and tints its button half-transparent black. Index -1 hides every
 * sub-panel and highlights the map button instead, and that state is set on each enable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RightPanel : MonoBehaviour
{
    public GameObject[] Panels;
    public Image[] PanelButtons;
    public Image MapButton;
    public GameObject SettingsPanel;
    Color clrActive = new Color(0f, 0f, 0f, 0.5f);
    Color clrInactive = new Color(0f, 0f, 0f, 0f);

    void Awake()
    {
        
    }
    // Use this for initialization
    void OnEnable ()
    {
        SetPanel(-1);
    }
    void OnDisable()
    {

    }
    public void SetPanel(int type)
    {
        for(int i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(i == type);
            // PanelButtons must be at least as long as Panels; its null entries are skipped.
            if(PanelButtons[i] != null)
            {
                PanelButtons[i].color = (i == type ? clrActive : clrInactive);
            }
        }
        MapButton.color = (type == -1 ? clrActive : clrInactive);
    }
    public void OpenOrCloseSettings(bool active)
    {
        SettingsPanel.SetActive(active);
    }
}

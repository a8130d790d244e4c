/*
 * Singleton prompt asking whether to enter a building. OpenPanel shows it with the building's name
 * in the current language and remembers the type and id. Enter hides the panel, and when a
 * DataControllersManager is assigned it raises ApplyHousePanelEvent and logs the opened type. Exit
 * sets the id to -1, hides the panel and raises CancelHousePanelEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class EnterToHousePanel : MonoBehaviour 
{
    public static EnterToHousePanel Instance { get; private set; }

    public DataControllersManager DCManager;
    public EnterToBuildingPanelUI EnterPanelUI;

    public Button EnterButton, ExitButton;

    public Text EnterPanelText;

    ObjectType Type;
    int ID;
    Dictionary<ObjectType, string[]> Translations;

    public event UnityAction ApplyHousePanelEvent;
    public event UnityAction CancelHousePanelEvent;
    private void Awake()
    {
        // A second copy destroys its GameObject, but the rest of this Awake still runs on it.
        if (!Instance)
        {
            Instance = this;
        }
        else Destroy(gameObject);
        if (EnterPanelUI)
        {
            EnterPanelUI.Active(false);
        }
    }

    void Start()
    {
        InitTranslations();
        EnterButton.onClick.AddListener(EnterToHouse);
        ExitButton.onClick.AddListener(ClosePanel);
    }

    /// <summary>
    /// Translations is built in Start and holds only Gunshop and Other. Calling this before Start,
    /// or with any other type while the text is assigned, throws.
    /// </summary>
    public void OpenPanel(ObjectType type, int id)
    {
        if (EnterPanelUI)
        {
            EnterPanelUI.Active(true);
            if (EnterPanelText)
            {
                // Each building's entry holds the Russian text at index 0 and the English one at
                // index 1.
                EnterPanelText.text = GLOBAL_STATIC_INFO.RUL ? Translations[type][0] : Translations[type][1];
            }
            Type = type;
            ID = id;
        }
    }

    void EnterToHouse()
    {
        EnterPanelUI.Active(false);

        // Without a DCManager the panel only closes, with no event and no log.
        if (DCManager)
        {
            if (ApplyHousePanelEvent != null)
                ApplyHousePanelEvent.Invoke();

            UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Open " + Type.ToString() + " }");
        }
    }

    void ClosePanel()
    {
        // -1 marks that no building is selected.
        ID = -1;
        EnterPanelUI.Active(false);

        if (CancelHousePanelEvent != null)
            CancelHousePanelEvent.Invoke();
    }

    void InitTranslations()
    {
        Translations = new Dictionary<ObjectType, string[]>
        {
            { ObjectType.Gunshop, new[] { "Оружейный магазин", "Gun shop" } },
            { ObjectType.Other, new[] { "Дом", "House" } }
        };
    }
}

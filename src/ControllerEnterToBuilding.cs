using System;
using UnityEngine;

/// <summary>
/// Opens the entry prompt of a building and, on enter, the building itself.
/// </summary>
public class ControllerEnterToBuilding : MonoBehaviour
{
    public static ControllerEnterToBuilding I;

    ObjectType type;
    Action onEnter;

    void Awake()
    {
        I = this;
    }

    /// <summary>
    /// Shows the prompt with the building's name. Enter reports the entry through the callback and
    /// opens the building with the entry prompt's data controllers; cancel only closes the prompt.
    /// </summary>
    public void EnterToInteractive(ObjectType type, int id, Action analytics)
    {
        this.type = type;
        onEnter = analytics;
        Leave();
        EnterToHousePanel.Instance.ApplyHousePanelEvent += Enter;
        EnterToHousePanel.Instance.CancelHousePanelEvent += Leave;
        EnterToHousePanel.Instance.OpenPanel(type, id);
    }

    /// <summary>
    /// The gun shop opens its guns; any other building is the house, opening on its wardrobe.
    /// </summary>
    void Enter()
    {
        Leave();
        onEnter();
        DataControllersManager buildings = EnterToHousePanel.Instance.DCManager;
        if (type == ObjectType.Gunshop)
            buildings.OpenShop(CategoryType.WEAPONS);
        else
            buildings.OpenHouse(CategoryType.CLOTHES);
    }

    void Leave()
    {
        EnterToHousePanel.Instance.ApplyHousePanelEvent -= Enter;
        EnterToHousePanel.Instance.CancelHousePanelEvent -= Leave;
    }
}

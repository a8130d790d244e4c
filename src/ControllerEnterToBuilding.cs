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
    /// opens the building; cancel only closes the prompt.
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

    void Enter()
    {
        Leave();
        onEnter();
    }

    void Leave()
    {
        EnterToHousePanel.Instance.ApplyHousePanelEvent -= Enter;
        EnterToHousePanel.Instance.CancelHousePanelEvent -= Leave;
    }
}

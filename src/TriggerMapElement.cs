/*
 * Forwards entry into this zone, with this element's Type and ID, to the building-entry
 * controller, passing a callback that reports to analytics.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TriggerMapElement : TriggerZone {
    public ObjectType Type;
    public int ID;

    protected void Awake() {
        Enter += EnterToZone;
    }

    private void AnalyticMessage() {
        AnalyticMessages.OpenInteractiveBulding(Type.ToString());
    }

    protected virtual void EnterToZone() {
        // Does nothing when no controller instance exists.
        if (ControllerEnterToBuilding.I) {
            ControllerEnterToBuilding.I.EnterToInteractive(Type, ID, AnalyticMessage);
        }
    }
}

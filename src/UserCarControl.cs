/*
 * Connects a player character's car control to the player's vehicle state. Set subscribes to the
 * car UI button and to the character's enter, exit and set-vehicle events. On entering, cars lose
 * traffic AI and navigation and the controller is handed to the user before InVeh and
 * ActivityVehicle(true) are raised. On exit the vehicle is tagged "Wreck", its controller and
 * rigidbody are stopped, detection restarts, and OutVeh and ActivityVehicle(false) are raised.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

/// <summary>
/// User's ability to control the vehicle.
/// </summary>
public class UserCarControl
{
    /// <summary>
    /// User control flag
    /// </summary>
    private bool isPlayerControlled;
    /// <summary>
    /// Current active Vehicle
    /// </summary>
    private VehicleInfo veh;
    /// <summary>
    /// Character control
    /// </summary>
    private CharacterInfo character;

    /// <summary>
    /// Raised after the vehicle has been set up for the user and detection stopped.
    /// </summary>
    public event Action<VehicleInfo> InVeh;
    /// <summary>
    /// Raised after the vehicle has been emptied and veh cleared.
    /// </summary>
    public event Action<VehicleInfo> OutVeh;
    public event Action<VehicleInfo> SetVeh;

    public event Action<bool> ActivityVehicle;
    /// <summary>
    /// Set to UserCarControl
    /// </summary>
    /// <param name="newChar">New character control, to set</param>
    public void Set(CharacterInfo newChar)
    {
        // The button subscription is added on every Set call, so calling Set twice makes one click
        // run OnClickButtonVeh twice.
        UserInterfaceCallback.ClickButtonCar += OnClickButtonVeh;
        SetCharControl(newChar);
    }
    /// <summary>
    /// Activity trigger in character control
    /// </summary>
    /// <param name="state">Set state</param>
    public void FindVehicle(bool state)
    {
        // Requires a character bound through SetCharControl.
        if (state)
            character.GetCarControl.BeginDetectVehicle();
        else
            character.GetCarControl.DisableDetect();
    }
    /// <summary>
    /// Get vehicle dynamically
    /// </summary>
    /// <param name="newVeh">Vehicle target</param>
    public void ForceGetInVehicle(VehicleInfo newVeh)
    {
        // A null vehicle is ignored.
        if (newVeh == null)
            return;
        character.GetCarControl.ForceSeatInVehicle(newVeh);
    }
    /// <summary>
    /// Forned out from vehicle
    /// </summary>
    public void GetOutOfVehicle()
    {
        character.GetCarControl.GetOutOfVehicle();
    }
    /// <summary>
    /// Set to UserVehicleControl
    /// </summary>
    /// <param name="newChar">New character control, to set</param>
    public void SetCharControl(CharacterInfo newChar)
    {
        // A null character is ignored and the previous one stays bound.
        if (newChar == null)
            return;
        // The old character is detached first: detection stops and its handlers are removed so its
        // events no longer change this object.
        if (character != null)
        {
            character.GetCarControl.DisableDetect();
            character.GetCarControl.InVehicle -= OnInVeh;
            character.GetCarControl.OutVehicle -= OnOutVeh;
            character.GetCarControl.SetVehicle -= OnSetVeh;

        }
        character = newChar;
        character.GetCarControl.InVehicle += OnInVeh;
        character.GetCarControl.OutVehicle += OnOutVeh;
        character.GetCarControl.SetVehicle += OnSetVeh;
        // Detection starts at once for the new character.
        character.GetCarControl.BeginDetectVehicle();
    }

    public bool IsUserControlled()
    {
        return isPlayerControlled;
    }

    public VehicleInfo GetVehicle()
    {
        return veh;
    }

    public bool IsUserCar(VehicleInfo targVeh)
    {
        if (targVeh == null)
            return false;
        return (targVeh == veh);
    }

    public bool IsUserCar(GameObject targVeh)
    {
        // Returns false when nothing is being driven or the object has no VehicleInfo; otherwise
        // compares it with the current vehicle's GameObject.
        if (targVeh == null || targVeh.GetComponent<VehicleInfo>() == null || veh == null)
            return false;
        return (targVeh == veh.GO);
    }

    /// <summary>
    /// Runs when seating is interrupted: undoes OnGetIn's subscriptions, turns the character's AI
    /// off and restarts detection. Removing itself from BrakeSeat makes it run once per OnGetIn.
    /// </summary>
    void OnBrakeGet()
    {
        if (JoyMobile.I != null)
            JoyMobile.I.JoystickLaunched -= character.GetCarControl.StopSeatInVehicle;
        character.GetCarControl.BrakeSeat -= OnBrakeGet;
        character.AI.Active(false);
        character.GetCarControl.BeginDetectVehicle();
    }

    /// <summary>
    /// Called after SeatInVehicle succeeds; while seating, moving the mobile joystick calls
    /// StopSeatInVehicle.
    /// </summary>
    void OnGetIn()
    {
        if (JoyMobile.I != null)
            JoyMobile.I.JoystickLaunched += character.GetCarControl.StopSeatInVehicle;
        character.GetCarControl.BrakeSeat += OnBrakeGet;
    }


    void SetVehAsEmpty()
    {
        // Both this and SetDriverUser set the same layer; only the tag tells an empty vehicle from
        // the user's.
        veh.GO.tag = "Wreck";
        veh.GO.layer = 28;
        // For cars the controller goes to AI mode with control off and all inputs zeroed, so no
        // leftover input keeps driving it.
        if (veh.VehicleType == CategoryVehicle.CAR)
        {
            GtaStyleCarController controller = veh.GO.GetComponent<GtaStyleCarController>();
            controller.AIController = true;
            controller.canControl = false;
            controller.gasInput = 0;
            controller.steerInput = 0;
            controller.brakeInput = 0;
        }
    }

    void SetDriverUser()
    {
        veh.GO.tag = "Player";
        veh.GO.layer = 28;
        if (veh.VehicleType == CategoryVehicle.CAR)
        {
            // Assumes every car has a GtaStyleCarController.
            GtaStyleCarController controller = veh.GO.GetComponent<GtaStyleCarController>();
            controller.canControl = true;
            controller.AIController = false;
            controller.changingGear = false;
        }
    }

    void OnSetVeh(VehicleInfo newVeh)
    {
        if (SetVeh != null)
            SetVeh(newVeh);
    }

    void OnInVeh(VehicleInfo newVeh)
    {
        // veh must be stored before SetDriverUser, which reads it.
        veh = newVeh;
        if (veh.VehicleType == CategoryVehicle.CAR)
        {
            TSNavigation nav = veh.GO.GetComponent<TSNavigation>();
            // Navigation reservations are released and traffic AI is switched off, so only the
            // user's input drives the car.
            nav.UnreserveAll(true);
            nav.enabled = false;
            VehicleTrafficAI ai = veh.GO.GetComponent<VehicleTrafficAI>();
            ai.SetMode(VehicleTrafficAI.AIMode.None);
            ai.enabled = false;
        }
        SetDriverUser();
        isPlayerControlled = true;
        // Detection stays off while seated and restarts in OnOutVeh.
        character.GetCarControl.DisableDetect();
        if (InVeh != null)
            InVeh(veh);
        if (ActivityVehicle != null)
            ActivityVehicle(true);
    }

    void OnOutVeh(VehicleInfo newVeh)
    {
        // veh is set to the leaving vehicle only so SetVehAsEmpty can read it, then cleared, so
        // GetVehicle returns null afterwards.
        veh = newVeh;
        SetVehAsEmpty();
        veh = null;
        if (newVeh.VehicleType == CategoryVehicle.CAR)
        {
            TSNavigation nav = newVeh.GO.GetComponent<TSNavigation>();
            nav.enabled = false;
            VehicleTrafficAI ai = newVeh.GO.GetComponent<VehicleTrafficAI>();
            ai.enabled = false;
        }
        // The vehicle's velocity is zeroed on exit.
        newVeh.RB.velocity = TransEx.V3Zero;
        isPlayerControlled = false;
        character.GetCarControl.BeginDetectVehicle();
        if (OutVeh != null)
            OutVeh(newVeh);
        if (ActivityVehicle != null)
            ActivityVehicle(false);
    }

    /// <summary>
    /// If the character is in a vehicle, the button exits it. Otherwise a click is ignored while
    /// the mobile joystick is in use. Otherwise SeatInVehicle is tried with a null argument, and on
    /// success the cancellation hooks are armed.
    /// </summary>
    void OnClickButtonVeh()
    {
        if (character.GetCarControl.CharInVehicle)
        {
            character.GetCarControl.GetOutOfVehicle();
            return;
        }
        if (JoyMobile.I != null && JoyMobile.I.IsJoyStick)
            return;
        if (character.GetCarControl.SeatInVehicle(null))
            OnGetIn();
    }
}

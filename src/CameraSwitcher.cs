/*
 * Singleton that drives the single FreeLookCam between third-person and car modes. Start sets
 * third-person mode and subscribes to the player's vehicle activity event, so getting into or out
 * of a car switches the mode. Each change turns the current camera off, sets the new camera mode,
 * turns the camera back on, stores the mode and raises ChangeMode.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

public class CameraSwitcher : MonoBehaviour {
    public static CameraSwitcher Instance;

	public Action<CameraMode> ChangeMode;
    public FreeLookCam MainCamera;
    private ICameraManageable currCamera; 
    private CameraMode _mode;
	
	public CameraMode Mode {
        get
        {
            return _mode;
        }
        set
        {
            // Setting the same mode again returns before TurnOff, so listeners hear only real
            // changes.
            if (_mode == value)
                return;
            if (currCamera != null)
            {
                currCamera.TurnOff();
            }
            // Only the listed modes count; any other enum value leaves _mode and the ChangeMode
            // listeners untouched, although the current camera has already been turned off.
            bool readyToChange = true;
            switch (value)
            {
                case CameraMode.THIRD_PERSON:
                    SetThirdPersonCam();
                    break;
                case CameraMode.CAR_MODE:
                    SetCarCam();
                    break;
                case CameraMode.NONE:
                    break;
                default:
                    readyToChange = false;
                    break;
            }

			if (readyToChange) {
				currCamera.TurnOn ();
				_mode = value;
				if (ChangeMode != null)
					ChangeMode (_mode);
			}
        }
    }

    void Awake()
    {
        Instance = this;
    }


    void Start()
    {
        MainCamera.cam.opaqueSortMode = OpaqueSortMode.NoDistanceSort;
        Mode = CameraMode.THIRD_PERSON;
        // PlayerController.I must exist by Start; the handler maps true to CAR_MODE and false to
        // THIRD_PERSON.
        PlayerController.I.CarControl.ActivityVehicle += OnActivityCar;
    }

    private void OnActivityCar(bool status)
    {
        Mode = (status) ? CameraMode.CAR_MODE : CameraMode.THIRD_PERSON;
    }

    void SetThirdPersonCam()
    {
        MainCamera.SetMode(CameraState.HANDLE);
        currCamera = MainCamera;
    }
   
    void SetCarCam()
    {
        MainCamera.SetMode(CameraState.AUTO_CAR);
        currCamera = MainCamera;
    }
}

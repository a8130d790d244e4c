/*
 * Runs the final tutorial part, in which a crane moves the container delivered by the previous
 * part. TaskStart reads the crane, container and doors from manager.Global, so this part depends
 * on an earlier part having stored them. Cutscene3 fades to black, and DeinitPlayerPt2 hides the
 * car and moves the player and crane camera. The screen then fades in and CraneMove starts
 * RotateCrane. That per-frame loop drives the crane from its arrow deviation and magnet height,
 * using the OnPickedUp flag. Once the crane has swung to 180 or more with the magnet lowered,
 * EndCraneMove fades out and ENDITALREADY restores normal controls and reports completion.
 */
using System.Collections;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class MissionTutorialPart3 : MonoBehaviour, ITask<MissionTutorialMain>
{
    public Transform CraneCam;
    public Transform CameraPosCrane;
    public Transform PlayerPosCrane;

    private ControllerCrane Crane;

    private GameObject Container;
    private Transform[] ContainerDoors;

    private FreeLookCam motionCam;
    private JoyMobile motionJoy;

    private MissionTutorialMain manager;

    /// <summary>
    /// Refreshed every frame in RotateCrane from the crane's arrow deviation.
    /// </summary>
    private float craneAngle;
    private float craneHeight;

    /// <summary>
    /// containerOnCrane is set by OnPickedUp. missionEnd makes EndCraneMove run only once.
    /// </summary>
    private bool containerOnCrane;
    private bool missionEnd;

    private int stateTask;

    public void TaskStart(MissionTutorialMain task)
    {
        motionCam = FreeLookCam.I;
        manager = task;
        motionJoy = JoyMobile.I;
        Crane = manager.Global.Crane.GetComponent<ControllerCrane>();
        Container = manager.Global.Container;
        Container.tag = "Box";
        ContainerDoors = manager.Global.ContainerDoors;

        Cutscene3();
    }

    public void TaskBreak()
    {
    }

    public int GetState()
    {
        return stateTask;
    }

    private void Cutscene3()
    {
        UIGamePanel.I.gameObject.SetActive(false);
        // The car is made kinematic so physics cannot move it during the fade before it is hidden.
        manager.Global.PlayerCar.RB.isKinematic = true;

        // Runs DeinitPlayerPt2 while the screen is black, then fades in over 1 second and starts
        // the crane.
        ControllerScreenBlack.Instance.Show(1f, () => { DeinitPlayerPt2(); ControllerScreenBlack.Instance.Hide(1f, CraneMove, true); }, true);
    }

    private void DeinitPlayerPt2()
    {
        manager.Global.PlayerCar.GO.SetActive(false);
        Crane.gameObject.SetActive(true);

        Player.Info.TF.position = PlayerPosCrane.position;
        Player.Info.TF.rotation = PlayerPosCrane.rotation;

        CraneCam.position = CameraPosCrane.position;
        CraneCam.rotation = CameraPosCrane.rotation;

        motionJoy.Hide();
        motionCam.SetMode(CameraState.HANDLE);
        motionCam.TurnOff();

        CraneCam.gameObject.SetActive(true);

        // Resets every door to zero local rotation on the container.
        foreach (var child in ContainerDoors)
            child.localRotation = TransEx.RotZero;
    }

    private void CraneMove()
    {
        Crane.OnPickedUp += GrabbedContainer;
        StartCoroutine("RotateCrane");
    }

    /// <summary>
    /// Each frame, below 180 the crane swings until it holds the container, then lifts it while the
    /// magnet is lower than -3. At 180 or more it keeps moving while the magnet is at -12 or
    /// higher. Example: at angle 200 with the magnet at -8, it calls Move(-1, 0) and, because -8 is
    /// below -4, it also calls EndCraneMove the first time.
    /// </summary>
    private IEnumerator RotateCrane()
    {
        Container.GetComponent<Rigidbody>().isKinematic = false;

        YieldInstruction yi = new WaitForEndOfFrame();

        while (true)
        {
            craneAngle = Crane.GetArrowDeviation();

            if (craneAngle < 180)
            {
                if (!containerOnCrane)
                    Crane.Move(-1, 0f);
                else
                {
                    if (Crane.MagnetHeight < -3)
                        Crane.Move(2f, 0.2f);
                    else
                        Crane.Move(0, 0.2f);
                }
            }
            else if (craneAngle >= 180 && Crane.MagnetHeight >= -12)
                Crane.Move(-1, 0f);

            if (!missionEnd)
                if (craneAngle >= 180 && Crane.MagnetHeight < -4)
                {
                    EndCraneMove();
                }

            yield return yi;

            // Checked after the frame ends: once past 180 with the magnet below -12, the container
            // is dropped and hidden and the crane is reset.
            if (craneAngle >= 180 && Crane.MagnetHeight < -12)
            {
                Crane.Drop();
                Container.SetActive(false);
                Crane.Reset();

                StopCoroutine("RotateCrane");
            }

        }
    }

    private void GrabbedContainer()
    {
        containerOnCrane = true;
    }

    private void EndCraneMove()
    {
        // Unsubscribed before the fade, so a later pickup cannot set containerOnCrane again.
        Crane.OnPickedUp -= GrabbedContainer;

        missionEnd = true;

        ControllerScreenBlack.Instance.Show(1.5f, ENDITALREADY, true);
    }


    /// <summary>
    /// Runs at full black: gives back the free camera, joystick, player gravity and collider, then
    /// fades in with an ad callback before reporting completion.
    /// </summary>
    private void ENDITALREADY() 
    {
        PlayerController.I.CarControl.GetOutOfVehicle();
        UIGamePanel.I.gameObject.SetActive(true);
        CraneCam.gameObject.SetActive(false);
        motionCam.TurnOn();
        Crane.gameObject.transform.SetParent(null);
        Player.Info.RB.useGravity = true;
        Player.Info.CLD.enabled = true;
        motionJoy.Show();
        motionCam.SetMode(CameraState.HANDLE);
        CheckPointArrow.Instance.Clear();
        ControllerScreenBlack.Instance.Hide(1.5f, () => { GenAdvert.I.ShowAnyAD(true, -1); }, true);
        UserAnalytics.PushMessageSent("CHECKPOINTS:{ Mission_1_Part_3 - Complete } ");

        manager.TaskComplete();
    }

    public void TaskRelease()
    {
        // Destruction is delayed by half a second rather than happening at once.
        Destroy(gameObject, 0.5f);
    }
}

/*
 * Stages a scripted scene with three characters. MainStart stores the first runner's head bone as
 * the aim point and saves that runner's animator controller, assigns the runners and calls Script.
 * Script poses everyone: it swaps in the cutscene animator, points the second and third runners'
 * right hands and gaze at the head, and arms them with pistols. It then fades in, and the fade's
 * callback starts step 0. Act moves through dialogs, three timed shot sounds, fades and exit
 * movements. Step 6 hides the two characters and restores the camera, the police, traffic and
 * walker spawning.
 */
using System;
using UnityEngine;

public class CutSceneM2_3 : CutSceneBase
{
	public void MainStart(CharacterInfo Tommy, CharacterInfo Z, CharacterInfo Main)
	{
		// The head bone is the shared target for both aimers' hand IK and look-at.
		this.aimTarget = Tommy.Anim.GetBoneTransform(HumanBodyBones.Head);
		this.tommyAnim = Tommy.Anim.runtimeAnimatorController;
		base.gameObject.SetActive(true);
		base.movements[0].runner = Tommy;
		base.movements[1].runner = Z;
		base.movements[2].runner = Main;
		this.Script();
	}
	public override void Script()
	{
		Refresh();
		CutsceneMode(true);
		shadows.gameObject.SetActive(true);
		FreeLookCam.I.enabled = false;
		FlyingCamImproved.I.enabled = true;
		FlyingCamImproved.I.ChangeCamPos(0f, 0f, -6f);
		FlyingCamImproved.I.ChangePivot(0f, 1.5f, 0f);
		FlyingCamImproved.I.ChangeClippingPlanes(0.03f, -1f);
		FlyingCamImproved.I.FlySpeed = 1f;
		Tommy = movements[0].runner;
		Z = movements[1].runner;
		Jake = movements[2].runner;
		Tommy.GO.SetActive(true);
		Z.GO.SetActive(true);
		cutsceneCam.Relocate(cutsceneCam.transform, 0f);
		camMoves[0].DoMovement(null);
		movements[0].DoMovement(null);
		// The animator is disabled while its controller is replaced. The original controller is
		// kept in tommyAnim so step 2 can put it back.
		Tommy.Anim.enabled = false;
		tommyAnim = Tommy.Anim.runtimeAnimatorController;
		Tommy.Anim.runtimeAnimatorController = csAnim;
		Tommy.Anim.enabled = true;
		Tommy.Anim.SetBool("Scared", true);
		movements[1].DoMovement(null);
		movements[1].runner.Anim.PlayInFixedTime("Grounded", -1, 0.7f);
		Z.IK.MoveRightHandToNewObject(aimTarget, aimTarget, 1f, 0f, -1f, true);
		Z.IK.SetLookAtToNewObject(aimTarget, 1f, -1f, true);
		Z.WeaponControl.ChooseWeapon(WeaponsSubTypes.PISTOLS);
		Z.WeaponControl.PW.GunReloadAmmo();
		movements[2].DoMovement(null);
		// shJ is attached to Jake for the scene and returned to shadows in step 6 before shadows
		// is deactivated.
		shJ.SetParent(Jake.transform);
		Jake.IK.MoveRightHandToNewObject(aimTarget, aimTarget, 1f, 0f, -1f, true);
		Jake.IK.SetLookAtToNewObject(aimTarget, 1f, -1f, true);
		PlayerController.I.ControlWeapon.ChooseWeapon(WeaponsSubTypes.PISTOLS);
		Jake.WeaponControl.PW.GunReloadAmmo();
		// Step 0 starts only after this 0.5 second fade-in completes.
		ControllerScreenBlack.Instance.Hide(0.5f, new Action(Progress), false);
	}

	public override void Act(int finishedStep)
	{
		switch (finishedStep)
		{
		case 0:
			MissionsDialogs.PlayDialog(MissionsManager.MissionType.BossControl, 6, new Action(Progress), false);
			// The camera move runs on its own 3.5 second timer, apart from the dialog's Progress
			// callback.
			TimerController.Instance.AddTimer(3.5f, delegate ()
			{
				camMoves[1].DoMovement(null);
			}, false);
			break;
		case 1:
			ControllerScreenBlack.Instance.Show(0.5f, null, false);
			MissionsDialogs.PlayDialog(MissionsManager.MissionType.BossControl, 7, new Action(Progress), false);
			break;
		case 2:
			// Three shot sounds play at Z's position, chained 0.2 seconds apart: at 0, 0.2 and 0.4
			// seconds.
			AudioController.PlaySoundAtPosition(shotAudio, Z.TF.position, 0, 1f, -1f);
			TimerController.Instance.AddTimer(0.2f, delegate ()
			{
				AudioController.PlaySoundAtPosition(shotAudio, Z.TF.position, 0, 1f, -1f);
				TimerController.Instance.AddTimer(0.2f, delegate ()
				{
					AudioController.PlaySoundAtPosition(shotAudio, Z.TF.position, 0, 1f, -1f);
				}, false);
			}, false);
			Tommy.Anim.SetBool("Scared", false);
			// The saved controller is restored before FallBack, so the fall plays on the
			// character's normal animator rather than csAnim.
			Tommy.Anim.runtimeAnimatorController = tommyAnim;
			Tommy.MoveControl.FallBack(true);
			Tommy.Anim.PlayInFixedTime("FallBack", -1, 4f);
			// Blood appears at 0.5 seconds, just after the last shot at 0.4. The step advances at
			// 1 second.
			TimerController.Instance.AddTimer(0.5f, delegate ()
			{
				BloodTommy.SetActive(true);
			}, false);
			// Both aimers drop hand IK and look-at. Jake then turns toward movements[1].runner.
			Z.IK.OnMoveRightHandToObject(false);
			Z.IK.LookToObject(false);
			Jake.IK.OnMoveRightHandToObject(false);
			Jake.IK.LookToObject(false);
			Jake.AI.LookAtTarget(movements[1].runner.transform);
			TimerController.Instance.AddTimer(1f, delegate ()
			{
				Progress();
			}, false);
			break;
		case 3:
			ControllerScreenBlack.Instance.Hide(1f, new Action(Progress), false);
			break;
		case 4:
			MissionsDialogs.PlayDialog(MissionsManager.MissionType.BossControl, 8, new Action(Progress), false);
			break;
		case 5:
			movements[1].DoMovement(new Action(Progress));
			// The third runner starts moving 1.5 seconds after the second. The screen begins a 2
			// second fade to black at 3 seconds.
			TimerController.Instance.AddTimer(1.5f, delegate ()
			{
				movements[2].DoMovement(new Action(Progress));
			}, false);
			TimerController.Instance.AddTimer(3f, delegate ()
			{
				ControllerScreenBlack.Instance.Show(2f, null, false);
			}, false);
			break;
		case 6:
			ControllerScreenBlack.Instance.Hide(2f, null, false);
			cutsceneCam.Relocate(cutsceneCam.transform, -6f);
			Z.GO.SetActive(false);
			Tommy.GO.SetActive(false);
			shJ.SetParent(shadows);
			shadows.gameObject.SetActive(false);
			FlyingCamImproved.I.ChangeClippingPlanes(1f, -1f);
			FlyingCamImproved.I.enabled = false;
			FreeLookCam.I.enabled = true;
			// Each global system is used only if its singleton exists, so a scene without police,
			// traffic or walkers still finishes the cutscene.
			if (PoliceController.Instance != null)
			{
				PoliceController.Instance.CanAddStars = true;
				PoliceController.Instance.SetStarsToZero();
			}
			if (TSTrafficSpawner.I != null)
			{
				TSTrafficSpawner.I.ActiveAllCars(true, true);
			}
			if (WalkerMetaController.I != null)
			{
				WalkerMetaController.I.IsSpawningOnDistance = true;
			}
			CutsceneMode(false);
			break;
		}
	}

	[SerializeField]
	private RuntimeAnimatorController csAnim;
	private RuntimeAnimatorController tommyAnim;
	private Transform aimTarget;
	[SerializeField]
	private AudioClip shotAudio;
	[SerializeField]
	private Transform shadows;
	[SerializeField]
	private Transform shJ;
	[SerializeField]
	private GameObject BloodTommy;
	private CharacterInfo Z;
	private CharacterInfo Jake;
	private CharacterInfo Tommy;
}

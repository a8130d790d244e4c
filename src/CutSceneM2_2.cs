/*
 * Plays a short scripted cutscene with a car and two characters. MainStart tints the cutscene car
 * and assigns the two runners, then runs Script, which switches from the free-look camera to the
 * flying camera and slides the car between two markers. Act then handles each finished step
 * number. Most steps pass Progress as a completion callback, so one finished step leads to the
 * next. Step 4 hands control back to the free-look camera.
 */
using System;
using UnityEngine;

public class CutSceneM2_2 : CutSceneBase
{
	public void MainStart(CharacterInfo Tommy, CharacterInfo Main, CarInfo carTommy)
	{
		// The true argument lets GetComponentInChildren find a MeshRenderer on an inactive child,
		// so the tint applies even before the object is shown.
		this.tCarObj.GetComponentInChildren<MeshRenderer>(true).material.color = carTommy.Details.ModelRenderer.material.color;
		base.gameObject.SetActive(true);
		base.movements[0].runner = Tommy;
		base.movements[1].runner = Main;
		this.Script();
	}
	public override void Script()
	{
		base.Refresh();
		base.CutsceneMode(true);
		base.Blackening(false);
		FreeLookCam.I.enabled = false;
		FlyingCamImproved.I.enabled = true;
		FlyingCamImproved.I.ChangeCamPos(0f, 0f, -6f);
		FlyingCamImproved.I.ChangePivot(0f, 1.5f, 0f);
		FlyingCamImproved.I.ChangeClippingPlanes(1f, -1f);
		FlyingCamImproved.I.FlySpeed = 1f;
		PlayerController.I.ControlWeapon.ChooseWeapon(WeaponsSubTypes.FISTS);
		base.camMoves[0].DoMovement(null);
		// The car takes pTCar1's rotation before the lerp starts, so it does not snap on its first
		// frame.
		this.tCarObj.rotation = this.pTCar1.rotation;
		base.StartCoroutine(base.LerpMove(this.tCarObj, this.pTCar1, this.pTCar2, 1f, this.tCarGoin));
	}

	public override void Act(int finishedStep)
	{
		switch (finishedStep)
		{
		case 0:
			// The first runner is only activated here, so it stays hidden while the car moves.
			base.movements[0].runner.gameObject.SetActive(true);
			base.movements[0].DoMovement(new Action(this.Progress));
			break;
		case 1:
			base.camMoves[1].DoMovement(new Action(this.Progress));
			base.movements[1].DoMovement(null);
			break;
		case 2:
		{
			MissionsDialogs.PlayDialog(MissionsManager.MissionType.BossControl, 5, null, false);
			// The cutsceneCam follows the first runner on all three axes while it moves. The
			// follower is destroyed in the fade callback before Progress runs, so the camera is
			// free again for step 3.
			FollowingInUpdate fttemp = this.cutsceneCam.gameObject.AddComponent<FollowingInUpdate>();
			fttemp.Target = base.movements[0].runner.transform;
			fttemp.CopyPosX = (fttemp.CopyPosY = (fttemp.CopyPosZ = true));
			base.movements[0].DoMovement(delegate
			{
			});
			// Sequence: at 2 seconds a 1.5 second fade to black starts. When it finishes, the
			// runner goes idle, tracking stops and the next step begins.
			TimerController.Instance.AddTimer(2f, delegate
			{
				ControllerScreenBlack.Instance.Show(1.5f, delegate
				{
					base.movements[0].runner.AI.TypeMove = MovementType.Idle;
					UnityEngine.Object.Destroy(fttemp);
					this.Progress();
				}, false);
			}, false);
			break;
		}
		case 3:
			base.Blackening(false);
			base.movements[0].DoMovement(null);
			base.camMoves[2].DoMovement(new Action(this.Progress));
			break;
		// This is the last step and it calls no Progress. It undoes what Script set up: the
		// clipping planes, the active camera and cutscene mode.
		case 4:
			FlyingCamImproved.I.ChangeClippingPlanes(1f, -1f);
			FlyingCamImproved.I.enabled = false;
			FreeLookCam.I.enabled = true;
			base.CutsceneMode(false);
			base.Blackening(false);
			break;
		}
	}

	public AnimationCurve tCarGoin;
	public Transform tCarObj;
	public Transform pTCar1;
	public Transform pTCar2;
}

/*
 * Plays a four-step cutscene with three runners and a car. MainStart assigns the runners and the
 * car, and Script switches to the flying camera and starts the opening moves and a dialog. Act
 * then drives each later step until step 3 hands camera and control back to the player. Steps
 * advance only through Progress calls from movement callbacks, the dialog end and LerpMove, so
 * each stepLength entry must match the callbacks its step fires.
 */
using System;
using GameMaps;
using UnityEngine;
using UnityEngine.UI;
public class CutSceneM2_1 : CutSceneBase
{
	public void MainStart(CharacterInfo Z, CharacterInfo Main, CharacterInfo Tommy, Transform carTommy)
	{
		base.gameObject.SetActive(true);
		movements[0].runner = Z;
		movements[1].runner = Main;
		movements[2].runner = Tommy;
		tCar = carTommy;
		// Script needs the runners assigned above before it touches movements.
		Script();
	}

	public override void Script()
	{
		Refresh();
		CutsceneMode(true);
		Blackening(false);
		FreeLookCam.I.enabled = false;
		FlyingCamImproved.I.enabled = true;
		FlyingCamImproved.I.ChangeCamPos(0f, 0f, -6f);
		FlyingCamImproved.I.ChangePivot(0f, 1.5f, 0f);
		FlyingCamImproved.I.ChangeClippingPlanes(0.03f, -1f);
		FlyingCamImproved.I.FlySpeed = 1f;
		PlayerController.I.ControlWeapon.ChooseWeapon(WeaponsSubTypes.FISTS);
		movements[0].runner.gameObject.SetActive(true);
		movements[1].runner.gameObject.SetActive(true);
		movements[2].runner.gameObject.SetActive(true);
		camMoves[0].DoMovement(null);
		movements[0].DoMovement(delegate()
		{
			movements[0].runner.AI.LookAtTarget(movements[2].runner.transform);
			Progress();
		});
		movements[1].DoMovement(delegate()
		{
			movements[1].runner.AI.LookAtTarget(movements[2].runner.transform);
			Progress();
		});
		movements[2].DoMovement(null);
		// The dialog starts after one second, and its end is a third Progress call for step 0,
		// next to the two runners' arrivals.
		TimerController.Instance.AddTimer(1f, delegate()
		{
			MissionsDialogs.PlayDialog(MissionsManager.MissionType.BossControl, 2, delegate
			{
				Progress();
			}, false);
			TimerController.Instance.AddTimer(GLOBAL_STATIC_INFO.RUL ? 3.98f : 3.901f, delegate()
			{
				movements[2].runner.Anim.SetFloat("Fear", 0.75f);
			}, false);
		}, false);
	}

	public override void Act(int finishedStep)
	{
		switch (finishedStep)
		{
		// Step 0 done: movements[2] moves, and the other two follow 1.5 s later, giving three
		// callbacks for step 1.
		case 0:
			movements[2].runner.Anim.SetFloat("Fear", 0f);
			movements[2].DoMovement(delegate()
			{
				Progress();
			});
			TimerController.Instance.AddTimer(1.5f, delegate()
			{
				movements[0].DoMovement(delegate()
				{
					Progress();
				});
				movements[1].DoMovement(delegate()
				{
					Progress();
				});
			}, false);
			break;
		// The car is snapped to tCP1 before it becomes visible to the new camera move. Only
		// movements[2] reports back here, so step 1 needs one call.
		case 1:
			tCar.position = tCP1.position;
			tCar.rotation = tCP1.rotation;
			camMoves[1].DoMovement(null);
			movements[2].DoMovement(delegate()
			{
				Progress();
			});
			movements[0].DoMovement(null);
			movements[1].DoMovement(null);
			break;
		case 2:
			// The runner is hidden once it reaches the car. The car then slides from tCP1 to tCP2
			// over 1.5 s, and LerpMove's Progress plus the two runner callbacks close step 2.
			movements[2].runner.gameObject.SetActive(false);
			StartCoroutine(LerpMove(tCar, tCP1, tCP2, 1.5f, tCarCur));
			MissionsDialogs.PlayDialog(MissionsManager.MissionType.BossControl, 3, null, false);
			movements[0].DoMovement(delegate()
			{
				Progress();
			});
			movements[1].DoMovement(delegate()
			{
				Progress();
			});
			break;
		case 3:
			// Restores the near clip plane, swaps back to the free-look camera and returns
			// control; CutsceneMode(false) also raises EndCutScene.
			FlyingCamImproved.I.ChangeClippingPlanes(1f, -1f);
			FlyingCamImproved.I.enabled = false;
			FreeLookCam.I.enabled = true;
			CutsceneMode(false);
			Blackening(false);
			break;
		}
	}

	[SerializeField]
	private AnimationCurve tCarCur;

	[SerializeField]
	private Transform tCar;

	[SerializeField]
	private Transform tCP1;

	[SerializeField]
	private Transform tCP2;
}

/*
 * Runs scripted cutscenes as a sequence of numbered steps. Subclasses start movements whose
 * callbacks call Progress. When a step has received as many calls as its stepLength entry, the
 * step index advances and Act gets the finished step. CutsceneMode hands the player to AI or back
 * to the user, sets invulnerability on each runner and raises EndCutScene when leaving. Refresh
 * must run before a replay so the counters and movement indices start again from zero.
 */
using System;
using System.Collections;
using UnityEngine;
public class CutSceneBase : MonoBehaviour
{
	public event Action EndCutScene;

	/// <summary>
	/// isInit lets CutsceneMode run this early; Unity's own later call then returns at once.
	/// </summary>
	protected void Start()
	{
		if (isInit)
		{
			return;
		}
		isInit = true;
		cutsceneCam = FlyingCamImproved.I;
		for (int i = 0; i < camMoves.Length; i++)
		{
			camMoves[i].Init(cutsceneCam);
		}
	}

	public virtual void Script()
	{
	}

	public void Refresh()
	{
		for (int i = 0; i < movements.Length; i++)
		{
			movements[i].nextMovement = 0;
		}
		camStep = 0;
		step = 0;
		localstep = 0;
	}

	protected void Blackening(bool rly)
	{
		if (rly)
		{
			ControllerScreenBlack.Instance.Show(1.5f, null, false);
		}
		else
		{
			ControllerScreenBlack.Instance.Hide(0.5f, null, false);
		}
	}

	protected void CutsceneMode(bool rly)
	{
		if (!isInit)
		{
			Start();
		}
		UIGamePanel.I.gameObject.SetActive(!rly);
		if (rly)
		{
			PlayerController.I.SetAIControl();
			for (int i = 0; i < movements.Length; i++)
			{
				CharacterInfo runner = movements[i].runner;
				if (runner.LifeControl != null)
				{
					runner.LifeControl.isInvulnerable = true;
				}
			}
		}
		else
		{
			PlayerController.I.SetUserControl();
			for (int j = 0; j < movements.Length; j++)
			{
				CharacterInfo runner = movements[j].runner;
				if (runner.LifeControl != null)
				{
					runner.LifeControl.isInvulnerable = false;
				}
			}
			if (this.EndCutScene != null)
			{
				this.EndCutScene();
			}
		}
	}

	/// <summary>
	/// Example with stepLength {2,1}: the first call sets localstep to 1, the second reaches 2,
	/// resets it, moves step to 1 and runs Act(0). Calls after the last step are ignored.
	/// </summary>
	protected void Progress()
	{
		if (step >= stepLength.Length)
		{
			return;
		}
		localstep++;
		if (localstep >= stepLength[step])
		{
			localstep = 0;
			step++;
			Act(step - 1);
		}
	}

	/// <summary>
	/// Reads the endpoints' current positions every frame, so it follows endpoints that move. The
	/// closing Progress call counts as one callback of the running step.
	/// </summary>
	protected IEnumerator LerpMove(Transform trans, Transform fromP, Transform toP, float time, AnimationCurve curve = null)
	{
		if (curve == null)
		{
			curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		}
		// The loop ends one frame short of t=1, so the end of the curve is applied after it.
		for (float cTime = 0f; cTime < time; cTime += Time.deltaTime)
		{
			trans.position = Vector3.Lerp(fromP.position, toP.position, curve.Evaluate(cTime / time));
			yield return null;
		}
		trans.position = Vector3.Lerp(fromP.position, toP.position, curve.Evaluate(1f));
		Progress();
	}

	public virtual void Act(int finishedStep)
	{
	}

	public FlyingCamImproved cutsceneCam;

	public CamMovement[] camMoves;

	public CutsceneCharMovememnts[] movements;

	public int[] stepLength;

	public int step;

	public int localstep;

	public int camStep;

	private bool isInit;
}

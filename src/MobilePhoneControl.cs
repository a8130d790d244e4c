/*
 * Queues phone callers and rings them one at a time. Callers come in from ConditionsController,
 * and one whose name is already queued is skipped. After a coroutine pause, the head of the queue
 * raises ViewPanel for the UI. Answers and rejects come back through static events. Answering runs
 * the dialog until it reports shown, then drops that caller and restarts the queue. Rejecting
 * moves the head to the back and restarts the pause. Death halts the pause, and respawn starts it
 * again.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Collections;

public class MobilePhoneControl : MonoBehaviour {

	/// <summary>
	/// Set by Awake to the latest instance.
	/// </summary>
	public static MobilePhoneControl I;

	public static event UnityAction<string> ViewPanel;
	public static event UnityAction AnswerToCallEvent;
	public static event UnityAction RejectCallEvent;

	private List<Caller> CallersList;
	private Caller currentCaller;
	private bool hasCaller = false;
	private bool inAction = false;
	/// <summary>
	/// The setter ignores writes, so only this class changes inAction.
	/// </summary>
	public bool InAction {
		get {
			return inAction;
		}
		set {
		}
	}
	/// <summary>
	/// Kept so the pending pause can be stopped before a new one starts.
	/// </summary>
	private Coroutine BetweenCallsCoroutine;

	private YieldInstruction yi;


	void Awake () {
		I = this;

		CallersList = new List<Caller> ();
		// Static RejectCall and AnswerToCall reach the instance through these subscriptions.
		RejectCallEvent += RejectAction;
		AnswerToCallEvent += CallerAction;
	}

	void Start () {
		ConditionsController.ConditionDoneEvent += AddCallerToList;

		GlobalEventInGame.PlayerIsDeath += PlayerDeath;
		GlobalEventInGame.PlayerRespawn += RestartQueue;
	}

	void OnDestroy() {
		StopAllCoroutines ();
		ClearCallers ();

		RejectCallEvent -= RejectAction;
		AnswerToCallEvent -= CallerAction;
		ConditionsController.ConditionDoneEvent -= AddCallerToList;
		GlobalEventInGame.PlayerIsDeath -= PlayerDeath;
		GlobalEventInGame.PlayerRespawn -= RestartQueue;
	}

	void OnEnable() {
		RestartQueue ();
	}

	void OnDisable() {
		if (BetweenCallsCoroutine != null) {
			StopCoroutine (BetweenCallsCoroutine);
		}
	}

	/// <summary>
	/// The head is always index 0. It rings after 30 seconds unless a talk is running.
	/// </summary>
	void RestartQueue() {
		if (CallersList.Count > 0) {
			currentCaller = CallersList [0];

			if (!inAction && currentCaller != null) {
				BetweenCallsCoroutine = StartCoroutine (PauseBetweenCalls (30));
			}
		}
	}

	void ClearCallers() {
		currentCaller = null;
		CallersList.Clear ();
	}

	/// <summary>
	/// A death rejects the ringing call, as the phone's reject button does; a call being talked
	/// is left to end, so its caller, not the next, leaves the queue.
	/// </summary>
	void PlayerDeath() {
		if (!inAction) {
			RejectCall ();
		}

		if (BetweenCallsCoroutine != null) {
			StopCoroutine (BetweenCallsCoroutine);
		}
	}

	public static void RejectCall() {
		if (RejectCallEvent != null) {
			RejectCallEvent ();
		}
	}

	public static void AnswerToCall() {
		if (AnswerToCallEvent != null) {
			AnswerToCallEvent ();
		}
	}

	void CallerAction() {
		if (currentCaller != null) {
			if (currentCaller.StartTalkingEvent != null) {
				currentCaller.StartTalkingEvent ();
			}

			// Subscribed before the dialog is shown, so EndTalking runs when the dialog reports it
			// was shown.
			UIControllerDialog.I.OnDialogWasShown += EndTalking;
			inAction = true;

			// Analytics
			UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ PhoneCall answer }");

			// Fixed dialogText wins; without it, the mission dialog picked by ID and Part plays.
			if (currentCaller.dialogText != null) {
				UIControllerDialog.I.ManualShow (currentCaller.dialogText);
			} else {
				MissionsDialogs.PlayDialog (currentCaller.ID, currentCaller.Part, null, true);
			}
		}
	}

	void EndTalking() {
		inAction = false;
		UIControllerDialog.I.OnDialogWasShown -= EndTalking;

		if (currentCaller != null) {
			if (currentCaller.EndTalkingEvent != null) {
				currentCaller.EndTalkingEvent ();
			}

			// Removal is by reference, so a caller rejected to the back is still found.
			int indexGiver = CallersList.IndexOf (currentCaller);

			if (indexGiver != -1) {
				CallersList.RemoveAt (indexGiver);
			}
			// The next caller in the queue, if any, rings after the pause.
			currentCaller = null;
			RestartQueue ();
		}
	}

	void RejectAction() {
		if (currentCaller != null) {
			if (currentCaller.RejectTalkingEvent != null) {
				currentCaller.RejectTalkingEvent ();
			}

			// Analytics
			UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ PhoneCall reject }");

			// With queue [A,B,C], rejecting A gives [B,C,A] and B rings next. With one caller, the
			// same caller rings again after 30 seconds.
			if (CallersList.Count > 1) {
				int index = CallersList.IndexOf (currentCaller);
				CallersList.RemoveAt (index);
				CallersList.Add (currentCaller);

				currentCaller = CallersList [0];
			}

			ResetTimer ();
		}
	}

	void ResetTimer(float resetTime = 30f) {
		// Does nothing while a talk runs or when no caller is current.
		if (currentCaller != null && !inAction) {
			if (BetweenCallsCoroutine != null) {
				StopCoroutine (BetweenCallsCoroutine);
			}

			BetweenCallsCoroutine = StartCoroutine (PauseBetweenCalls (resetTime));
		}
	}

	/// <summary>
	/// If a talk is running when the timer ends, the panel is not shown; the end of the talk
	/// starts the head's 30-second timer again.
	/// </summary>
	void CallToMobile() {
		if (ViewPanel != null && currentCaller != null) {
			if (!inAction) {
				ViewPanel (currentCaller.NpcName);
			} else {
				ResetTimer ();
			}
		}
	}

	IEnumerator PauseBetweenCalls(float time) {
		yi = new WaitForSeconds(time);
		// hasCaller stays true only while the wait is pending.
		hasCaller = true;

		yield return yi;
		CallToMobile ();
		hasCaller = false;
	}
		
	/// <summary>
	/// Добавление звонка в очередь.
	/// </summary>
	/// <param name="caller">Caller.</param>
	public void AddCallerToList(Caller caller) {
		if (caller != null && !FindCallerName(caller.NpcName)) {
			CallersList.Add (caller);

			// Only a caller entering an empty queue sets the 5-second ring; later callers wait
			// behind the head.
			if (CallersList.Count == 1) {
				currentCaller = CallersList [0];

				if (!inAction && currentCaller != null) {
					if (BetweenCallsCoroutine != null) {
						StopCoroutine (BetweenCallsCoroutine);
					}

					BetweenCallsCoroutine = StartCoroutine (PauseBetweenCalls (5));
				}
			}
		}
	}

	private bool FindCallerName(string name) {
		int countCallers = CallersList.Count;

		for (int i = 0; i < countCallers; i++) {
			// A matching name counts as a duplicate, whatever else the caller holds.
			if (CallersList [i].NpcName.CompareTo (name) == 0) {
				return true;
			}
		}

		return false;
	}
}

/*
 * Gives four IK targets for the arms while holding a weapon. Init sends both hands and elbows
 * toward the child points, and Active turns the IK controller on or off. When the right hand
 * finishes its move the stored callback runs once.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using ControllerHintMessage;

public class IkWeaponPoints : MonoBehaviour
{
	private ControllerInvKinem ikCntrl;
	public int ID;
	[HideInInspector]
	private Transform RightHand;
	[HideInInspector]
	private Transform LeftHand;
	[HideInInspector]
	private Transform RightElbow;
	[HideInInspector]
	private Transform LeftElbow;

	private Action CallBack;

	void Awake ()
	{
		var cacheThis = transform;
		// The children must be in this order: right hand, left hand, right elbow, left elbow.
		RightHand = cacheThis.GetChild (0);
		LeftHand = cacheThis.GetChild (1);
		RightElbow = cacheThis.GetChild (2);
		LeftElbow = cacheThis.GetChild (3);
	}

	void Start ()
	{
		// Init and Active use this reference, so both need Start to have run first.
		ikCntrl = ControllerInvKinem.I;
	}

	public void Init (Action callback)
	{
		CallBack = callback;
		ikCntrl.MoveRightHandToNewObject (RightHand, RightHand, 1, 1, 2, false);
		ikCntrl.MoveRightElbowToNewObject (RightElbow, RightElbow, 1, 1, 2, false);
		ikCntrl.MoveLeftHandToNewObject (LeftHand, LeftHand, 1, 1, 2, false);
		ikCntrl.MoveLeftElbowToNewObject (LeftElbow, LeftElbow, 1, 1, 2, false);
	}

	public void Active (bool state)
	{
		// Removing first keeps at most one subscription, however often Active(true) is called.
		ikCntrl.EndMoveRightHand -= ActiveCallback;
		if (state)
			ikCntrl.EndMoveRightHand += ActiveCallback;
		ikCntrl.OnMoveRightHandToObject (state);
		ikCntrl.OnMoveRightElbowToObject (state);
		ikCntrl.OnMoveLeftHandToObject (state);
		ikCntrl.OnMoveLeftElbowToObject (state);
		ikCntrl.enabled = state;
	}

	private void ActiveCallback ()
	{
		// Unsubscribes before calling, so the callback fires once for each Active(true).
		ikCntrl.EndMoveRightHand -= ActiveCallback;
		if (CallBack != null) {
			CallBack ();
		}
	}
}

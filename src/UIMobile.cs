/*
 * Shows the incoming-call panel and plays its ringtone. ViewPanel calls Set, which shows the
 * caller's name and starts a coroutine. The coroutine plays the clip every 10 seconds while the
 * panel is active and the sound setting is 1. Button 0 answers and button 1 rejects. Both hide the
 * panel and stop ringing before raising the static call events.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIMobile : MonoBehaviour {

	public GameObject MobilePhonePanel;
	public Text CallerNameText;
	public UIPointerDownUpElements Buttons;

	private string defaultName = "-";
	private AudioSource mobile_AS;
	private YieldInstruction yi = new WaitForSeconds(10f);

	void Awake () {
		mobile_AS = GetComponent<AudioSource> ();

		if (mobile_AS != null) {
			AudioController.RegisterSource (mobile_AS, false);
		}

		// Mobile Off
		MobilePhonePanel.SetActive (false);
	}

	void Start () {
		Buttons.Callback += OnButtonsClick;
	}

	void OnEnable() {
		MobilePhoneControl.ViewPanel += Set;
		// A reject from elsewhere (the player's death) also puts the phone away.
		MobilePhoneControl.RejectCallEvent += RemovePanel;
	}

	void OnDisable() {
		MobilePhoneControl.ViewPanel -= Set;
		MobilePhoneControl.RejectCallEvent -= RemovePanel;

		// Disabling also hides the panel and silences the ring.
		RemovePanel ();
	}

	void OnButtonsClick(int id, bool state) {
		// Only callbacks with state false act.
		if (state) {
			return;
		}

		switch (id) {
		case 0:
			Accept ();
			break;

		case 1:
			Cancel ();
			break;
		}
	}

	void Set (string name) {
		// An empty name shows "-".
		CallerNameText.text = ((name.Length > 0) ? name : defaultName);
		MobilePhonePanel.SetActive (true);

		// Started by name so that RemovePanel can stop it with the same string.
		StartCoroutine ("PhoneRingingCoroutine");
	}

	IEnumerator PhoneRingingCoroutine () {		
		while (MobilePhonePanel.activeSelf) {
			// Rings only when Sound is exactly 1; any other level stays silent.
			if (GLOBAL_STATIC_INFO.PD.Sound == 1f) {
				Ring (true);
			}

			yield return yi;
		}
	}

	void Ring (bool isCall) {
		if (mobile_AS) {
			if (mobile_AS.clip != null) {
				if (isCall) {
					mobile_AS.Play ();
				} else {
					mobile_AS.Stop ();
				}
			}
		}
	}

	public void Cancel () {
		RemovePanel ();

		MobilePhoneControl.RejectCall ();
	}

	public void Accept () {
		RemovePanel ();

		MobilePhoneControl.AnswerToCall ();
	}

	void RemovePanel () {
		StopCoroutine ("PhoneRingingCoroutine");
		Ring (false);

		if (MobilePhonePanel != null) {
			if (MobilePhonePanel.activeSelf == true) {
				MobilePhonePanel.SetActive (false);
			}
		}
	}
}

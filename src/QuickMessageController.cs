/*
 * Shows one timed text message in a UI panel, reached through the static Instance set in Awake.
 * Each SetText call reopens the panel and restarts a countdown coroutine that hides it again, and
 * disabling the component hides it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuickMessageController : MonoBehaviour
{
	public static QuickMessageController Instance;
	public GameObject QuickMessagePanel;
	public Text MessageText;

	Coroutine ViewMessageCoroutine;

	YieldInstruction yi;

	void Awake(){
		Instance = this;
		if(QuickMessagePanel){
			QuickMessagePanel.SetActive(false);
		}
	}

	void OnDisable(){
		ClosePanel();
	}

	public void SetText(string txt, float timer = 5f)
	{
		if(QuickMessagePanel){
			QuickMessagePanel.SetActive(true);
			MessageText.text = txt;
			// Stopping the earlier countdown gives the newest message its full display time.
			if(ViewMessageCoroutine != null){
				StopCoroutine(ViewMessageCoroutine);
			}
			ViewMessageCoroutine = StartCoroutine(ViewMessage(timer));
		}
	}

	IEnumerator ViewMessage(float timer){
		// A zero or negative timer falls back to five seconds.
		if(timer <= 0){
			timer = 5f;
		}
		yi = new WaitForSeconds(timer);
		yield return yi;
		ClosePanel();
	}

	public void ClosePanel(){
		if(ViewMessageCoroutine != null){
			StopCoroutine(ViewMessageCoroutine);
		}
		if(QuickMessagePanel){
			QuickMessagePanel.SetActive(false);
		}
	}
}

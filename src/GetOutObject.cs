/*
 * Base for dropped objects that burn out: Fire(true) activates the object and restarts a timer
 * that destroys it after LifeTime seconds, and Fire(false) stops the timer. Awake sets the
 * trigger's Conditions to the virtual check, so subclasses can narrow who may take the object.
 */
using UnityEngine;
using System.Collections;

public abstract class GetOutObject : TriggerElement
{
	private Coroutine burn;
	public float LifeTime = 15f;
	
	public void Fire (bool status)
	{
		if (status) {
			if (!gameObject.activeSelf) {
				gameObject.SetActive (true);
			}	
			// A second Fire(true) replaces the running timer, so Fire(false) always stops the one left.
			if (burn != null)
				StopCoroutine (burn);
			// A negative LifeTime turns the object on without a timer, so it stays; zero destroys
			// it on the next frame.
			if (LifeTime >= 0f)
				burn = StartCoroutine (FIIIIIIRE ());
		} else if (burn != null)
			StopCoroutine (burn);
	}


	void Awake ()
	{
		Conditions = ConditionsTakeDropObject;
	}

	protected virtual bool ConditionsTakeDropObject (GameObject sender)
	{
		return (sender != null);
	}

	private IEnumerator FIIIIIIRE ()
	{
		yield return new WaitForSeconds (LifeTime);
		Destroy (gameObject);
	}
}

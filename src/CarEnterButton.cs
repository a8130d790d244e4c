/*
 * Shows or hides the enter-car button and swaps its sprite; thisImg is cached in Awake, so
 * SetSprite needs Awake to have run.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarEnterButton : MonoBehaviour
{
	public Sprite InCar;
	public Sprite OutCar;
	private Image thisImg;

	public void SetSprite (bool state)
	{
		thisImg.sprite = state ? OutCar : InCar;
	}

	public void Active (bool state)
	{
		gameObject.SetActive (state);
	}

	public void SwitchImage ()
	{
	}

	void Awake ()
	{
		thisImg = GetComponent<Image> ();
	}
}

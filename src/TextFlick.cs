/*
 * Flashes a Text between its original colour and another, using InvokeRepeating on Flick.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flicks the text of the UI text control.
/// </summary>
public class TextFlick : MonoBehaviour
{
	private Text __text;
	private int counts = 0;
	Color clrA;
	Color clrB;
	Color textColor;
	private float delta = 0.5f;
	private float time = 2f;
	private bool IsActive = false;

	void Awake ()
	{
		__text = GetComponent<Text> ();
		if (__text != null) {
			textColor = __text.color;
			clrA = textColor;
		}
	}

	public void StartFlick (Color clr2, float t = 2f, float dlt = 0.5f)
	{
		// A call while flashing is ignored, so the first colour and timing stay in force.
		if (!IsActive) {
			IsActive = true;
			clrB = clr2;
			delta = dlt;
			counts = 0;
			if (__text != null) {
				time = t;
				InvokeRepeating ("Flick", 0f, delta);
			}
		}
	}

	private void Flick ()
	{
		counts++;
		// Example with t = 2 and dlt = 0.5: calls 1 to 4 swap colours, and call 5 (5 * 0.5 > 2)
		// restores the original colour and cancels.
		if (counts * delta > time) {
			textColor = clrA;
			CancelInvoke ("Flick");
			IsActive = false;
		} else
			textColor = (textColor == clrA) ? clrB : clrA;

		__text.color = textColor;
	}
}

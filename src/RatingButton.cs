/*
 * Shows the rating button only when both store strings are non-empty. Otherwise Awake deactivates
 * its object.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class RatingButton : MonoBehaviour
{
	private string strGoogle = string.Empty;
	private string strAppstore = string.Empty;

	private void Awake()
	{
		gameObject.SetActive(true);
		if (string.IsNullOrEmpty(strGoogle) || string.IsNullOrEmpty(strAppstore))
		{
			gameObject.SetActive(false);
		}
	}

	public void DoAction()
	{
	}
}

using UnityEngine;
using UnityEngine.UI;
public class FadeText : MonoBehaviour
{
	private Text _text;
	public string Text
	{
		get { return _text.text; }
		set { _text.text = value; }
	}

	private void Awake()
	{
		_text = GetComponent<Text>();
		_text.gameObject.SetActive(false);
		tmpColor = _text.color;
	}
	public void Show()
	{
		// Holds the text ten seconds once the fade-in has finished.
		Show(10.0f);
	}
	public void Show(float time)
	{
		gameObject.SetActive(true);
		// A new show replaces the running one; stopped here, since a coroutine that stops all
		// coroutines stops itself too.
		StopAllCoroutines();
		CancelInvoke();
		StartCoroutine(ShowFade(time));
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private Color tmpColor;
	System.Collections.IEnumerator ShowFade(float time)
	{
		tmpColor.a = 0;
		_text.color = tmpColor;

		while (tmpColor.a < 1)
		{
			// Alpha rises two units per second, so the fade-in takes about half a second before
			// the hold time in Invoke starts counting.
			tmpColor.a += Time.deltaTime * 2;
			_text.color = tmpColor;
			yield return new WaitForEndOfFrame();
		}

		Invoke("Hide", time);
	}
}

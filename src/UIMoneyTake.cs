/*
 * A floating "+value" or "-value" label that rises from where it spawns to three quarters of the
 * screen height, then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMoneyTake : MonoBehaviour
{
	private const string Positiv = "+";
	private const string Negativ = "-";
	[HideInInspector]
	public float SpeedTime = 2;
	private Text innerText;
	private RectTransform thisTrans;
	private float maxHeight;
	private float speed;
	private Vector3 lastPos;

	private void Awake()
	{
		maxHeight = Screen.height * 0.75f;
		innerText = GetComponentInChildren<Text>(true);
		thisTrans = GetComponent<RectTransform>();
		// Speed is set so the climb takes SpeedTime seconds. For example, on a 1000 px screen
		// starting at y 250, the label rises at 250 px/s toward 750.
		speed = (maxHeight - thisTrans.position.y) / SpeedTime;
	}

	private void Start()
	{
		GameMenu.Instance.SetParentTakenMoneyView(thisTrans);

		// Captured after reparenting, so the climb starts from the position after the new parent
		// is applied.
		lastPos = thisTrans.position;
	}

	public void Set(string value, bool positiv)
	{
		innerText.text = (positiv ? Positiv : Negativ) + value;
	}
	private void Update()
	{
		if (lastPos.y < maxHeight)
		{
			lastPos.y += TimeManager.TimeDeltaTime * speed;
			thisTrans.position = lastPos;
		}
		else
		{
			Destroy(gameObject);
		}
	}
}

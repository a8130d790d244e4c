/*
 * Shows the wanted level as star sprites, set from PoliceController's current stars at Start and
 * updated on each ChangeStars event.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMaps;

public class UIStarsBar : MonoBehaviour
{
	[HideInInspector][Header("UI: ")]
	public Image[] StarsImages;
	public Sprite StarOn;
	public Sprite StarOff;
	private int count;

	void Awake ()
	{
		count = StarsImages.Length;
	}

	void Start ()
	{
		Init ();
	}

	private void Init(){
		if (PoliceController.Instance != null) {
			// inner stars event
			CheckStars (PoliceController.Instance.Stars);
			PoliceController.Instance.ChangeStars += CheckStars;
		}
	}

	private void CheckStars (int stars)
	{
		// Turns on the first stars images and the rest off; stars must not exceed the number of
		// images. Example: 2 of 5 lights images 0 and 1.
		for (int i = 0; i < stars; i++) {
			StarsImages [i].sprite = StarOn;
		}
		for (int i = stars; i < count; i++) {
			StarsImages [i].sprite = StarOff;
		}
	}
}

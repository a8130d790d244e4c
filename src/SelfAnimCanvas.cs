/*
 * Plays one repeating UI effect chosen by TA, such as cycling sprites, enabling images one by one,
 * flashing color or alpha, orbiting Target, or pulsing scale. PlayAnim starts the coroutine for TA
 * by its string name so StopAnim can stop that same coroutine and, for some types, restore a
 * resting look. OnEnable starts or restarts playback when PlayOnEnable is set, and OnDisable stops
 * it. Waits use WaitForSeconds objects cached in Awake, or rebuilt each cycle from the min/max
 * ranges when RandomSpeed is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SelfAnimCanvas : MonoBehaviour
{
	public bool Loop = true;
	public bool DefaultOnStop = true;

	[Header("AnimationsInCanvas objects:")]
	public Image Target;
	public Sprite[] ListSpriteSwipeImage;
	public Image[] ListImage;
	public float[] PosForUniqueAnim1;

	public enum TypeAnimation
	{
		No,
		SwipeImage,
		SwipeImageWithDisable,
		FlashColor,
		SequentialEnableImage,
		SequentialFlashColorSomeImage,
		UniqueAnim1,
		ShrinkEnlarge,
		FlashAlpha
	}

	public TypeAnimation TA;
	public float SpeedPlayAnim,
	SpeedBetweenAnim;
	public bool RandomSpeed;
	public float MinSpeedPlayAnim,
	MaxSpeedPlayAnim,
	MinSpeedBetweenAnim,MaxSpeedBetweenAnim;
	public Color BeginColor, EndColor;
	public bool CircleAnim;

	/// <summary>
	/// Built once in Awake when RandomSpeed is off and rebuilt each cycle when it is on; FlashAlpha
	/// replaces YI_SpeedPlayAnim with a per-frame WaitForEndOfFrame.
	/// </summary>
	protected YieldInstruction YI_SpeedPlayAnim, YI_SpeedBetweenAnim;

	protected bool IsPlaying;

	[Header("New parameters:")]
	public bool PlayOnEnable;
	private Vector3 startScale;
	/// <summary>
	/// Scale factors for ShrinkEnlarge, which sets flArg1 to 0.8 when it is not positive and flArg2
	/// to 1.2 when it is not above flArg1.
	/// </summary>
	public float flArg1,flArg2;
	private Transform selfTrans;

	protected void Awake()
	{
		selfTrans = transform;
		if (TA == TypeAnimation.SwipeImage) 
		{
			if(Target == null)
				Target = GetComponent<Image> ();
			if(Target == null)
				Destroy(this);
		}
		if (!RandomSpeed) 
		{
			YI_SpeedPlayAnim = new WaitForSeconds (SpeedPlayAnim);
			YI_SpeedBetweenAnim = new WaitForSeconds (SpeedBetweenAnim);
		}
	}


	protected void OnEnable()
	{
		if (PlayOnEnable) 
		{
			if (!IsPlaying)
				PlayAnim ();
			else 
			{
				// Stopping first keeps a second copy of the named coroutine from running beside
				// the first.
				StopAnim ();
				PlayAnim ();
			}

		}
	}

	protected void OnDisable()
	{
		if (IsPlaying) 
		{
			StopAnim ();
		}
	}

	public void PlayAnim()
	{
		switch (TA)
		{
		case TypeAnimation.SwipeImage:
			StartCoroutine("AnimSwipeImage");
			break;
		case TypeAnimation.SequentialEnableImage:
			StartCoroutine("AnimSequentialEnableImage");
			break;
		case TypeAnimation.FlashColor:
			StartCoroutine("AnimImageFlashColor");
			break;
		case TypeAnimation.SequentialFlashColorSomeImage:
			StartCoroutine("SequentialFlashColorSomeImage");
			break;
		case TypeAnimation.UniqueAnim1:
			StartCoroutine("UniqueAnim1");
			break;
		case TypeAnimation.ShrinkEnlarge:
			StartCoroutine("ShrinkEnlarge");
			break;
		case TypeAnimation.FlashAlpha:
			StartCoroutine("FlashAlpha");
			break;
		}
		// Set even for No and SwipeImageWithDisable, which have no case above and start nothing.
		IsPlaying = true;
	}

	public void StopAnim()
	{
		switch (TA) 
		{
		case TypeAnimation.SwipeImage:
			StopCoroutine ("AnimSwipeImage");
			if (DefaultOnStop)
				Target.sprite = ListSpriteSwipeImage [0];
			break;
		case TypeAnimation.SequentialEnableImage:
			StopCoroutine ("AnimSequentialEnableImage");
			if (DefaultOnStop) 
			{
				ListImage [0].enabled = true;
				for (int i = 1; i < ListImage.Length; i++)
					ListImage [i].enabled = false;
			}
			break;
		case TypeAnimation.FlashColor:
			StopCoroutine ("AnimImageFlashColor");
			if (DefaultOnStop)
				Target.color = BeginColor;
			break;
		case TypeAnimation.SequentialFlashColorSomeImage:
			StopCoroutine ("SequentialFlashColorSomeImage");
			if (DefaultOnStop)
				ListImage[0].color = BeginColor;
			break;
		case TypeAnimation.UniqueAnim1:
			StopCoroutine ("UniqueAnim1");
			break;
		case TypeAnimation.ShrinkEnlarge:
			StopCoroutine("ShrinkEnlarge");
			// Unlike the other cases, scale is restored whether or not DefaultOnStop is set.
			selfTrans.localScale = startScale;
			break;
		case TypeAnimation.FlashAlpha:
			StopCoroutine("FlashAlpha");
			break;
		}
		IsPlaying = false;
	}

	/// <summary>
	/// Each cycle shows sprite 0 for the between-wait, then each later sprite for the play-wait:
	/// with 3 sprites, 1 s and 0.2 s, sprite 0 shows 1 s, then sprites 1 and 2 for 0.2 s each.
	/// </summary>
	protected virtual IEnumerator AnimSwipeImage()
	{
		while (true)
		{
			if (ListSpriteSwipeImage.Length != 0) 
			{
				if (RandomSpeed)
				{
					YI_SpeedBetweenAnim = new WaitForSeconds (Random.Range (MinSpeedBetweenAnim, MaxSpeedBetweenAnim));
					YI_SpeedPlayAnim = new WaitForSeconds (Random.Range (MinSpeedPlayAnim, MaxSpeedPlayAnim));
				}
				Target.sprite = ListSpriteSwipeImage [0];
				yield return YI_SpeedBetweenAnim;
				for (int i = 1; i < ListSpriteSwipeImage.Length; i++) 
				{
					Target.sprite = ListSpriteSwipeImage [i];
					yield return YI_SpeedPlayAnim;
				}
			}
			else
				break;
			if(!Loop)
				break;
		}
	}

	/// <summary>
	/// Moves BeginColor along ListImage, turning the previous image EndColor, and without
	/// CircleAnim walks back. With 4 images the highlight goes 0, 1, 2, 3, 2, 1, and image 1 keeps
	/// BeginColor while the next cycle recolors image 0.
	/// </summary>
	protected virtual IEnumerator SequentialFlashColorSomeImage()
	{
		while (true)
		{
			if (ListImage.Length != 0) 
			{
				if (RandomSpeed) 
				{
					YI_SpeedBetweenAnim = new WaitForSeconds (Random.Range (MinSpeedBetweenAnim, MaxSpeedBetweenAnim));
					YI_SpeedPlayAnim = new WaitForSeconds (Random.Range (MinSpeedPlayAnim, MaxSpeedPlayAnim));
				}
				ListImage [0].color = BeginColor;
				yield return YI_SpeedBetweenAnim;
				int i;
				for (i = 1; i < ListImage.Length; i++) {
					ListImage [i - 1].color = EndColor;
					ListImage [i].color = BeginColor;
					yield return YI_SpeedPlayAnim;
				}
				if (!CircleAnim) {
					i--;
					while (i > 1) {
						ListImage [i].color = EndColor;
						ListImage [i - 1].color = BeginColor;
						yield return YI_SpeedPlayAnim;
						i--;
					}
				} else {
					ListImage [i - 1].color = EndColor;
				}
			}
			else
				break;
			if(!Loop)
				break;
		}
	}

	/// <summary>
	/// Moves Target on a circle of radius 44 in 5-degree steps from 135 down to -220 degrees, one
	/// step per play-wait, keeping its z; j carries the highlight across laps.
	/// </summary>
	protected virtual IEnumerator UniqueAnim1()
	{
		int j = 0;
		float rad = 44f;
		RectTransform tmpRectTrans = Target.GetComponent<RectTransform>();
		Vector3 tmpPos = tmpRectTrans.localPosition;

		while (true) 
		{
			int i = 135;
			float k = i * Mathf.Deg2Rad;
			while(i > -225)
			{
				tmpPos.x = rad * Mathf.Cos (k);
				tmpPos.y = rad * Mathf.Sin (k);
				// True only at 135, 45, -45 and -135 degrees, so each lap advances the highlight
				// four times, wrapping from the last image to the first.
				if (i != 0 && i % 90 != 0 && i % 45 == 0) 
				{
					if(j > 0)
					ListImage[j - 1].color = EndColor;
					else
					ListImage[ListImage.Length - 1].color = EndColor;
					ListImage[j].color = BeginColor;
					j = (j + 1) % ListImage.Length;
				}
				tmpRectTrans.localPosition = tmpPos;
				yield return YI_SpeedPlayAnim;
				i -= 5;
				k = i * Mathf.Deg2Rad;
			}
			if(!Loop)
				break;
		}
	}

	/// <summary>
	/// Loop is not read here, so the flashing runs until StopAnim or disable.
	/// </summary>
	protected virtual IEnumerator AnimImageFlashColor()
	{
		while (true)
		{
			if (RandomSpeed)
			{
				YI_SpeedBetweenAnim = new WaitForSeconds (Random.Range (MinSpeedBetweenAnim, MaxSpeedBetweenAnim));
				YI_SpeedPlayAnim = new WaitForSeconds (Random.Range (MinSpeedPlayAnim, MaxSpeedPlayAnim));
			}
			yield return YI_SpeedBetweenAnim;
			Target.color = EndColor;
			yield return YI_SpeedPlayAnim;
			Target.color = BeginColor;
		}
	}

	/// <summary>
	/// Enabled images accumulate one per play-wait until all are shown; Loop is not read.
	/// </summary>
	protected virtual IEnumerator AnimSequentialEnableImage()
	{
		ListImage [0].enabled = true;
		while (true)
		{
			if (RandomSpeed)
			{
				YI_SpeedBetweenAnim = new WaitForSeconds (Random.Range (MinSpeedBetweenAnim, MaxSpeedBetweenAnim));
				YI_SpeedPlayAnim = new WaitForSeconds (Random.Range (MinSpeedPlayAnim, MaxSpeedPlayAnim));
			}
			for (int i = 1; i < ListImage.Length; i++)
				ListImage [i].enabled = false;
			yield return YI_SpeedBetweenAnim;
			for (int i = 1; i < ListImage.Length; i++) 
			{
				ListImage [i].enabled = true;
				yield return YI_SpeedPlayAnim;
			}
		}
	}

	/// <summary>
	/// Scale swings between flArg1 and flArg2 times the starting scale on real time since startup,
	/// so timeScale has no effect. With 0.8 and 1.2, tmp is 0.4, so growing takes 0.4 s and
	/// shrinking 0.4 s.
	/// </summary>
	IEnumerator ShrinkEnlarge()
	{
		if (flArg1 <= 0f)
			flArg1 = 0.8f;
		if (flArg2 <= flArg1)
			flArg2 = 1.2f;

		float tmp =  flArg2 - flArg1;
		startScale = selfTrans.localScale;
		while (Loop)
		{
			selfTrans.localScale = startScale * (flArg1 + Mathf.PingPong (Time.realtimeSinceStartup, tmp));
			yield return null;
		}
		selfTrans.localScale = startScale;
	}

	/// <summary>
	/// Each cycle sets EndColor at full alpha, then lowers alpha at (1 - EndColor.a) * 2 /
	/// SpeedPlayAnim per unit of TimeManager.UnscaledDeltaTime. With EndColor.a 0.2 and
	/// SpeedPlayAnim 2 the rate is 0.8, so the fade lasts 1 unit.
	/// </summary>
	protected virtual IEnumerator FlashAlpha()
	{
		if ((SpeedPlayAnim == 0f && !RandomSpeed) ||
		    (MinSpeedPlayAnim == 0f && MaxSpeedPlayAnim == 0f && RandomSpeed)) 
		{
			Debug.LogError (GetType()+" error: speed anim 0");
			yield break;
		}

		YI_SpeedPlayAnim = new WaitForEndOfFrame ();
		do
		{
			if (RandomSpeed)
			{
				SpeedPlayAnim = Random.Range (MinSpeedPlayAnim, MaxSpeedPlayAnim);
				SpeedBetweenAnim = Random.Range (MinSpeedBetweenAnim, MaxSpeedBetweenAnim);
				YI_SpeedBetweenAnim = new WaitForSeconds (SpeedBetweenAnim);
			}
			// continue jumps to the Loop test, skipping this cycle without waiting when a random
			// speed came out as 0.
			if (SpeedPlayAnim == 0f)
				continue;
			yield return YI_SpeedBetweenAnim;
			Color tmpColor = EndColor;
			tmpColor.a = 1f;
			Target.color = tmpColor;
			float step = ((1f - EndColor.a) * 2f / SpeedPlayAnim);
			while (tmpColor.a > EndColor.a)
			{
				tmpColor.a -= step * TimeManager.UnscaledDeltaTime;
				Target.color = tmpColor;
				yield return YI_SpeedPlayAnim;
			}
			Target.color = EndColor;
		}
		while (Loop);
	}
}

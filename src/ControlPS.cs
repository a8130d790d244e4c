/*
 * Plays a particle effect each time its object is enabled, then deactivates the object once the
 * longest duration among its own system and its direct children's systems has passed. Awake
 * measures that duration, OnEnable resets the elapsed time and plays, FixedUpdate counts fixed
 * steps, and Update does the deactivation, so enabling the object again through Active replays it.
 */
using UnityEngine;

public class ControlPS : MonoBehaviour
{
	public ParticleSystem PS;

	int tempInt;
	float timeLifePS, tempTLPS;
	float timeLifeAS, tempTLAS;

	/// <summary>
	/// Read once in Awake; for example, a 2.5 s duration at 0.02 s per step sets the stop flag
	/// after 125 fixed steps.
	/// </summary>
	float fixTime;

	bool isStopPS;

	GameObject thisGO;

	void Awake()
	{
		if (PS == null)
		{
			PS = GetComponent<ParticleSystem>();
		}
		if (PS != null)
		{
			timeLifePS = PS.duration;
		}
		else
		{
			timeLifePS = 0;
		}

		if (thisGO == null)
		{
			thisGO = gameObject;
		}

		if (transform.childCount != 0)
		{
			Transform T = transform;
			ParticleSystem tmpPS;
			for (int i = 0; i < T.childCount; i++)
			{
				tmpPS = T.GetChild(i).GetComponent<ParticleSystem>();
				if (tmpPS != null)
				{
					if (tmpPS.duration > timeLifePS)
					{
						timeLifePS = tmpPS.duration;
					}
				}
			}
		}
		fixTime = Time.fixedDeltaTime;
	}
	public void Active()
	{
		if (thisGO == null)
		{
			gameObject.SetActive(true);
		}
		else
		{
			thisGO.SetActive(true);
		}
	}
	void OnEnable()
	{
		tempTLPS = 0;
		isStopPS = false;
		if (PS != null)
		{
			PS.Play();
		}
	}

	void FixedUpdate()
	{
		if (!isStopPS)
		{
			// Without a particle system the counter never advances, so the object stays active.
			if (PS != null)
			{
				if (tempTLPS < timeLifePS)
				{
					tempTLPS += fixTime;
				}
				else if (!isStopPS)
				{
					isStopPS = true;
				}
			}
		}
	}
	void Update()
	{
		if (isStopPS)
		{
			gameObject.SetActive(false);
		}
	}
}

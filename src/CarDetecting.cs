/*
 * Holds detection settings and a static DetectEnd event; the class has no methods.
 */
using UnityEngine;
using System;

public class CarDetecting:MonoBehaviour
{
	public float DetectRadius = 2f;
	public float TimeBetweenDetect = 0.5f;
	private float curTimer = 0f;

	public static event Action<GameObject> DetectEnd;
}

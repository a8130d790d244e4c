/*
 * Death events that concrete vehicle life components must provide.
 */
using System;
using UnityEngine;

public abstract class VehicleLife : MonoBehaviour {
	abstract public event Action<GameObject> OnDeath;
	abstract public event Action<GameObject> OnAfterDeath;
}

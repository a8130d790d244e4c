/*
 * Plays Sound at the object's position each time it is enabled.
 */
using UnityEngine;

public class SpecialEffect : MonoBehaviour
{
	public AudioClip Sound;

	private void OnEnable()
	{
		AudioController.PlaySoundAtPosition(Sound, transform.position, 1, 1f, -1f);
	}
}

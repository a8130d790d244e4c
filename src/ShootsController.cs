/*
 * Singleton that tells pedestrians about shots and deaths through two events and gives listeners
 * distance tests. CheckPedestriansAfterShooting stores the shot strength before raising Shoots,
 * and CheckDistance reads it, so a listener's test uses the latest shot.
 */
using UnityEngine;

public class ShootsController : MonoBehaviour
{
	#region INSTANCE
	public static ShootsController Instance;
	#endregion
	#region Events
	public event System.Action<GameObject> Shoots;
	public event System.Action<GameObject> Death;
	#endregion
	#region VARIABLE
	private float ShootSoundRadius = 350f;
	private float FightingSoundRadius = 100f;
	public float sqrShootSoundRadius;
	public float sqrFightSoundRadius;
	private float k = 110224f;
	private float p = 1f;
	private float s = 1f;
	#endregion

	void Awake ()
	{
		Instance = this;
		sqrShootSoundRadius = ShootSoundRadius * ShootSoundRadius;
		sqrFightSoundRadius = FightingSoundRadius * FightingSoundRadius;
	}

	public bool CheckDistance (Transform tform1, Transform tform2)
	{
		float dist = (tform1.position - tform2.position).sqrMagnitude;
		// p falls from 1 at zero distance to 0 at a squared distance of k * s. Example with s = 1:
		// a squared distance of 165336 gives p = -0.5.
		p = 1f - dist / (k * s);
		// Inside that range it always returns true; beyond it, true only when the random value
		// reaches |p|, so about half the time when p = -0.5 and almost never once p is -1 or
		// below.
		if (p > 0 || Random.Range (0f, 1f) >= Mathf.Abs (p)) {
			return true;
		}

		return false;
	}
	public bool CheckDistanceAfterDeath (Transform tform1, Transform tform2)
	{
		float dist = (tform1.position - tform2.position).sqrMagnitude;
		// True only within FightingSoundRadius, a squared limit of 10000.
		if (dist <= sqrFightSoundRadius) {
			return true;
		}
			
		return false;
	}

	public void CheckPedestriansAfterShooting (Transform tform, float strength = 1f)
	{

		// Must be set before the event fires, since listeners call CheckDistance from inside it.
		s = strength;
		if (Shoots != null)
			Shoots (tform.gameObject);
	}
	public void CheckPedestriansAfterDeath (GameObject sender)
	{
		if (Death != null)
			Death (sender);
	}
}

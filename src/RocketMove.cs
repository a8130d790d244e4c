/*
 * Drives a fired rocket that explodes on its first collision or once LifeTime seconds pass,
 * whichever comes first. The explosion spawns an effect and damages each Healther or CarLife found
 * within Radius by Damage divided by distance. It adds crime points for each hit, pushes bodies
 * away, then destroys the rocket.
 */
using UnityEngine;

public class RocketMove : MonoBehaviour
{
	public bool isLocal;

	[Header("Movement: ")]
	public Vector3 Dir = new Vector3 (0, 0, 1);
	private Transform selfTransform;
	private Rigidbody body;
	private float timer = 0;
	/// <summary>
	/// Cleared by Boom so the timer and a later collision cannot trigger a second explosion.
	/// </summary>
	private bool isActive = true;

	[Header("Parameters: ")]
	public float LifeTime = 10f;
	public float Speed = 20;
	public float Damage = 50;
	private float Radius = 7.5f;

	[Header("Explosion: ")]
	public GameObject Explosion;

	void Awake(){
		body = GetComponent<Rigidbody> ();
		selfTransform = GetComponent<Transform> ();
	}

	void Start(){
		if (body) {
			body.AddRelativeForce (Dir * 0.05f, ForceMode.Impulse);
		}
	}

	void Update ()
	{
		timer += Time.deltaTime;
		if (timer >= LifeTime && isActive) {
			Boom ();
		}
	}

	void OnCollisionEnter(Collision coll)
	{
		if(isActive){
			Boom ();
		}else{
			Destroy (gameObject);
		}
	}

	void Boom(){
		isActive = false;
		Instantiate (Explosion, selfTransform.position, selfTransform.rotation);
		Collider[] coll = Physics.OverlapSphere (selfTransform.position, Radius);
		int countColl = coll.Length;
		if (countColl > 0) {
			for (int i = 0; i < countColl; i++) {
				float distance;
				Healther health = coll [i].GetComponent<Healther> ();
				if (health != null) {
					distance = (selfTransform.position - coll [i].transform.position).magnitude;
					// Clamping distance to at least 1 caps damage at Damage, so with Damage 50 a
					// target 5 units away takes 10 and one at 0.4 takes 50.
					if (distance < 1f) {
						distance = 1f;
					}
					int dmg = (int)(Damage / distance);
					// Characters give 15 crime points for a hit over 100, otherwise 10, so every
					// character hit raises the level.
					PoliceController.Instance.AddCrimeStar( dmg > 100 ? 15 : 10 );
					health.TakeDamage (dmg, true, null);
					// Only characters that survive the hit are knocked down and pushed.
					if (health.HP > 0) {
						MyCharScript mcs = health.GetComponent<MyCharScript> ();
						mcs.FallBackAndGetUp ();
						Rigidbody rb = health.GetComponent<Rigidbody> ();
						if (rb) {
							rb.AddExplosionForce (rb.mass * 10, selfTransform.position, Radius, 1f, ForceMode.Impulse);
						}
					}
				}else{
					CarLife carLife = coll[i].GetComponent<CarLife>();
					if (carLife != null) {
						distance = (selfTransform.position - coll [i].transform.position).magnitude;
						float dmg = (Damage / (distance < 1f ? 1f : distance));
						// A car takes 15 crime points above 15 damage, which with Damage 50 means
						// closer than about 3.33 units.
						PoliceController.Instance.AddCrimeStar( dmg > 15f ? 15 : 10 );
						carLife.SetDamage(dmg);
						Rigidbody rb = carLife.GetComponent<Rigidbody> ();
						if (rb) {
							// The push originates from a random point near the car, offset
							// downward, and its radius shrinks the farther the car is.
							rb.AddExplosionForce (Damage * rb.mass, (coll[i].transform.position - Random.insideUnitSphere * 1.5f) - Vector3.up * 0.5f, Radius - distance);
						}
					}
				}
			}
		}
        Destroy (gameObject);
	}
}

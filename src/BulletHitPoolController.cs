/*
 * Pre-instantiates bullet impact effects and reuses them in fixed rings, so no object is created
 * per shot. Awake builds fifteen inactive copies of each hit prefab and ten of the blood pool
 * prefab, all parented to this object, and publishes the instance through I. Each Hit overload
 * finds the struck object, picks an effect type from its tag, and takes the next pooled object
 * with its particles stopped. It then moves and orients that object on the surface and activates
 * it. The pools are never grown, so an effect object is handed out again after a full cycle of
 * later requests.
 */
using UnityEngine;

public class BulletHitPoolController : MonoBehaviour
{
    /// <summary>
    /// Static access point, assigned in Awake; if more than one instance wakes, the last one
    /// overwrites it.
    /// </summary>
    public static BulletHitPoolController I;

    /// <summary>
    /// The index in this array is the effect type passed to GetHitObjectFromPool; Hit uses 0 for
    /// wood, 1 for metal and vehicles, 2 as the fallback, 3 for dirt, 4 for sand and 5 for flesh.
    /// </summary>
    public GameObject[] HitPrefabs;

    public GameObject BloodPoolPrefab;

    /// <summary>
    /// Ring of ten blood pool objects, walked by bloodCounter.
    /// </summary>
    private readonly GameObject[] BloodPoolPool = new GameObject[10];

    private int bloodCounter;

    /// <summary>
    /// One ring of fifteen objects per hit prefab, with room for six prefab types; counter holds
    /// the last used slot of each ring.
    /// </summary>
    private readonly GameObject[][] HitPools = new GameObject[6][];

    private readonly int[] counter = new int[6];


    private void Awake()
    {
        I = this;
        // Only types below HitPrefabs.Length get a ring, so callers must pass such a type.
        for (int i = 0; i < HitPrefabs.Length; i++)
        {
            HitPools[i] = new GameObject[15];
            for (int j  =  0; j < 15; j++)
            {
                // Copies start at the origin with the prefab's own rotation and stay inactive
                // until a Hit places them.
                HitPools[i][j]  =  Instantiate(HitPrefabs[i], Vector3.zero, HitPrefabs[i].transform.rotation) as GameObject;
                HitPools[i][j].transform.SetParent(transform);
                HitPools[i][j].SetActive(false);
            }
        }

        for (int j = 0; j < 10; j++)
        {
            BloodPoolPool[j] = Instantiate(BloodPoolPrefab, Vector3.zero, BloodPoolPrefab.transform.rotation) as GameObject;
            BloodPoolPool[j].transform.SetParent(transform);
            BloodPoolPool[j].SetActive(false);
        }
    }

    public GameObject GetHitObjectFromPool(int type)
    {
        // The counter advances before it is read, so slots are used in the order 1, 2, …, 14, 0,
        // 1. A counter at 14 wraps to 0, so slot 0 is first used on the fifteenth call.
        if (counter[type] < 14)
        {
            counter[type]++;
        } else
        {
            counter[type]  = 0;
        }

        ParticleSystem particleSystem = HitPools[type][counter[type]].GetComponent<ParticleSystem>();
        // The chosen object may still be playing from fifteen calls earlier, so its particle
        // system is stopped before it is handed back for repositioning.
        particleSystem.Stop();
        return HitPools[type][counter[type]];
    }

    public GameObject GetBloodObjectFromPool()
    {
        // Same wrap as the hit rings, over ten slots: 1 to 9, then 0.
        if (bloodCounter < 9)
        {
            bloodCounter++;
        } else
        {
            bloodCounter  = 0;
        }

        // Searches children as well, so the particle system may sit below the pool object's root.
        ParticleSystem particleSystem = BloodPoolPool[bloodCounter].GetComponentInChildren<ParticleSystem>();
        particleSystem.Stop();
        return BloodPoolPool[bloodCounter];
    }

    public void Hit(RaycastHit hit)
    {
        // Uses the nearest Rigidbody up the hierarchy when there is one, so a hit on a child
        // collider reads the tag of the rigidbody's object rather than the collider's.
        Rigidbody   body              = hit.collider.GetComponentInParent<Rigidbody>();
        GameObject  hitObject         = body ? body.gameObject : hit.collider.gameObject;
        Vector3     point             = hit.point;
        Vector3     normal            = hit.normal;
        string tag = hitObject.tag;
        if (   tag is "Player")
        {
            // Player-tagged objects with a Healther component get the flesh effect (5); those
            // without one get the metal effect (1).
            hitObject = GetHitObjectFromPool(hitObject.GetComponent<Healther>() != null ? 5 : 1);
            hitObject.transform.position = point;
            // LookRotation(normal) points the effect's forward axis out of the surface, along the
            // hit normal.
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        } else if (tag is "Meat" or "AI" or "zed" or "AIBanda" or "Shop")
        {
            hitObject = GetHitObjectFromPool(5);
            hitObject.transform.position = point;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        } else if (tag is "Wood")
        {
            hitObject = GetHitObjectFromPool(0);
            hitObject.transform.position = point;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        } else if (tag is "Car" or "TrafficCar" or "Wreck" or "Chaser" or "Metal")
        {
            hitObject = GetHitObjectFromPool(1);
            hitObject.transform.position = point;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        } else if (tag is "Dirt")
        {
            hitObject = GetHitObjectFromPool(3);
            hitObject.transform.position = point;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        } else if (tag is "Sand")
        {
            hitObject = GetHitObjectFromPool(4);
            hitObject.transform.position = point;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        } else
        {
            // Any tag not listed above, including an untagged object, falls back to effect type 2.
            hitObject = GetHitObjectFromPool(2);
            hitObject.transform.position = point;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        }
    }

    /// <summary>
    /// Variant for hits without a raycast: the position comes from point, and the surface normal is
    /// taken as the reverse of point's forward, so the effect faces opposite to the way point is
    /// aimed. The tag-to-effect mapping is the same as in the RaycastHit overload.
    /// </summary>
    public void Hit(Transform point, GameObject target)
    {
        Rigidbody body = target.GetComponentInParent<Rigidbody>();
        GameObject hitObject = body ? body.gameObject : target;
        Vector3 position = point.position;
        Vector3 normal = -point.forward;
        string tag = hitObject.tag;
        if (   tag is "Player")
        {
            hitObject = GetHitObjectFromPool(hitObject.GetComponent<Healther>() != null ? 5 : 1);
            hitObject.transform.position = position;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        } else if (tag is "Meat" or "AI" or "zed" or "AIBanda" or "Shop")
        {
            hitObject = GetHitObjectFromPool(5);
            hitObject.transform.position = position;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        } else if (tag is "Wood")
        {
            hitObject = GetHitObjectFromPool(0);
            hitObject.transform.position = position;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        } else if (tag is "Car" or "TrafficCar" or "Wreck" or "Chaser" or "Metal")
        {
            hitObject = GetHitObjectFromPool(1);
            hitObject.transform.position = position;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        } else if (tag is "Dirt")
        {
            hitObject = GetHitObjectFromPool(3);
            hitObject.transform.position = position;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        } else if (tag is "Sand")
        {
            hitObject = GetHitObjectFromPool(4);
            hitObject.transform.position = position;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        } else
        {
            hitObject = GetHitObjectFromPool(2);
            hitObject.transform.position = position;
            hitObject.transform.rotation = Quaternion.LookRotation(normal);
            hitObject.SetActive(true);
        }
    }
}

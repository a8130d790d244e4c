/*
 * Spawns effect prefabs by name with a position, rotation, parent and coordinate space packed into
 * DefaultParameters. AddGO does the instantiation and placement. AddExplosion and AddSparks fix
 * the prefab name first, and AddExplosion can also attach damage and physics-force components.
 */
using UnityEngine;

/// <summary>
/// The constructors without a parent place in world space, and those with a parent place in the
/// parent's local space.
/// </summary>
public struct DefaultParameters
{
	public string namePrefab;
	public Vector3 position;
	public Quaternion rotation;
	public Space space;
	public Transform parent;

	public DefaultParameters(string s, Vector3 p, Quaternion r, Space sp, Transform par)
	{
		namePrefab = s;
		position = p;
		rotation = r;
		space = sp;
		parent = par;
	}
	public DefaultParameters(string s, Vector3 p, Quaternion r)
	{
		namePrefab = s;
		position = p;
		rotation = r;
		space = Space.World;
		parent = null;
	}
	public DefaultParameters(Vector3 p, Quaternion r)
	{
		namePrefab = string.Empty;
		position = p;
		rotation = r;
		space = Space.World;
		parent = null;
	}
	public DefaultParameters(Transform par)
	{
		namePrefab = string.Empty;
		position = TransEx.V3Zero;
		rotation = Quaternion.identity;
		space = Space.Self;
		parent = par;
	}
	public DefaultParameters(string s, Transform par, Vector3 p, Quaternion r)
	{
		namePrefab = s;
		position = p;
		rotation = r;
		space = Space.Self;
		parent = par;
	}
}

public class VisualEffectController
{
	public const string explosionForce = "Explosion";
	public const string sparks = "Sparks";

	public static GameObject AddExplosion(DefaultParameters dp, bool useDmg = false, bool useForce = false, float force = 0)
	{
		// Because dp is a struct passed by value, this override does not change the caller's copy.
		dp.namePrefab = explosionForce;
		GameObject go = AddGO(dp);

		if (useDmg)
		{
			go.AddComponent<ExplosionDamage>();
		}
		if (useForce)
		{
			ExplosionPhysicsForce EPF = go.AddComponent<ExplosionPhysicsForce>();
			EPF.explosionForce = force;
		}

		return go;
	}

	public static GameObject AddSparks(DefaultParameters dp)
	{
		dp.namePrefab = sparks;
		return AddGO(dp);
	}

	public static GameObject AddGO(DefaultParameters dp)
	{
		// The prefab is looked up by name through StaticCarData.Get.
		GameObject go = Object.Instantiate<GameObject>(StaticCarData.Get(dp.namePrefab));
		Transform T = go.transform;

		// Parenting happens before placement, so local values are measured from the new parent.
		// Self space with no parent behaves like world space.
		if (dp.parent != null)
		{
			T.SetParent(dp.parent);
		}

		if (dp.space == Space.Self)
		{
			T.localPosition = dp.position;
			T.localRotation = dp.rotation;
		}
		else
		{
			T.position = dp.position;
			T.rotation = dp.rotation;
		}

		return go;
	}

	public static void DestroyGO(GameObject go)
	{
		// A null or already destroyed object is skipped.
		if (go != null)
		{
			Object.Destroy(go);
		}
	}
}

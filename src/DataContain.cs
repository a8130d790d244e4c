/*
 * Keeps item catalogues and their prefab lookups. StaticDataObjects builds three catalogues once,
 * in its static constructor. Each catalogue fills its item and category lists through the abstract
 * Init, which the TemplateStaticData constructor calls before turning those lists into arrays. ID
 * lookups remember the last hit in a one-slot cache. Prefabs are registered per type key, and each
 * is either loaded from Resources once and kept, or loaded again on every request.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaticDataObjects
{
	public static ClothStaticData Clothes;
	public static WeaponStaticData Weapons;
	public static CarStaticData Cars;

	static StaticDataObjects ()
	{
		Clothes = new ClothStaticData ();
		Weapons = new WeaponStaticData ();
		Cars = new CarStaticData ();
	}
}

//------------------------------------- PREFABS ---------------------------------

public class PrefabInfo
{
	public int ID;
	public string Path;

	private bool cache;
	public GameObject Prefab;

	public bool Cache {
		get {
			return cache;
		}
		// True loads the prefab only if none is held yet. False drops the reference, so Get loads
		// it again on each call.
		set {
			cache = value;
			if (cache) {
				if (Prefab == null) {
					Prefab = Resources.Load (Path, typeof(GameObject)) as GameObject;
				}
			} else {
				Prefab = null;
			}
		}
	}

	/// <summary>
	/// With Cache off, every call does a Resources.Load, which gives null for a path that does not
	/// resolve.
	/// </summary>
	public GameObject Get () {
		return (Cache) ? Prefab : Resources.Load (Path, typeof(GameObject)) as GameObject;
	}
}

public class CategoryPrefabs
{
	public PrefabInfo[] Prefabs;

	public CategoryPrefabs (int count = 0)
	{
		Prefabs = new PrefabInfo[count];
	}

	/// <summary>
	/// The first matching ID wins. An unknown ID creates and returns a new empty GameObject in the
	/// scene.
	/// </summary>
	public GameObject Get (int _ID)
	{
		for (int i = 0; i < Prefabs.Length; i++) {
			if (Prefabs [i].ID == _ID) {
				return Prefabs [i].Get ();
			}
		}

		return new GameObject ();
	}
}
//------------------------------------------------------------------------
public abstract class TemplateStaticData <T, T2> where T : IdentifierClass where T2 : IdentifierClass
{
	/// <summary>
	/// Keyed by the type passed to InitPrefabs; GetPrefab throws KeyNotFoundException for a type
	/// never registered.
	/// </summary>
	Dictionary <int, CategoryPrefabs> PrefabsData;

	/// Описывает категории <T>
	public T2[] Categories;

	/// Описывает предметы
	T[] AllItems;

	/// <summary>
	/// One-slot caches holding the last result of GetInfo and GetData.
	/// </summary>
	T cacheInfo;
	T2 cacheData;

	public TemplateStaticData () 
	{
		PrefabsData = new Dictionary <int, CategoryPrefabs> (2);

		List<T> itemsList;
		List<T2> categoryList;

		// This runs inside the base constructor, before the subclass constructor body, so Init
		// cannot rely on state that body sets.
		Init (out itemsList, out categoryList);

		Categories = categoryList.ToArray ();
		AllItems = itemsList.ToArray ();
	}

	/// Получаем предмет по ID 
	public T GetInfo (int ID) {
		Get<T> (ID, AllItems, ref cacheInfo);
		return cacheInfo;
	}

	/// Получаем категорию по ID
	public T2 GetData (int ID) {
		Get<T2> (ID, Categories, ref cacheData);
		return cacheData;
	}

	/// Возвращает префаб из Resources по ID
	public GameObject GetPrefab (int elem, int typePrefab) {
		return PrefabsData [typePrefab].Get (elem);
	}

	/// <summary>
	/// A cache hit on the same ID skips the scan. The scan runs from the end, so with IDs [3,5,3] a
	/// lookup of 3 returns index 2. A miss sets the cache to null, so the caller gets null.
	/// </summary>
	void Get<T3> (int ID, T3[] array, ref T3 cache)
		where T3 : IdentifierClass
	{
		if (cache != null && cache.ID == ID) {
			return;
		}

		for (int i = array.Length - 1; i >= 0; i--) {
			if (array [i].ID == ID) {
				cache = array [i];

				return;
			}
		}

		cache = null;
	}

	protected void InitPrefabs (int type, List<T> list, string path, bool cache)
	{
		CategoryPrefabs newCategoty = new CategoryPrefabs (list.Count);

		for (int i = 0; i < newCategoty.Prefabs.Length; i++) {
			var item = list [i];

			// Object initializers assign in textual order, so Path is already set when Cache
			// triggers the load. Path "Cars/" plus Name "Taxi" gives "Cars/Taxi".
			newCategoty.Prefabs [i] = new PrefabInfo () {
				ID = item.ID,
				Path = path + item.Name,
				Cache = cache
			};
		}

		// Registering the same type again replaces its earlier prefabs.
		if (PrefabsData.ContainsKey (type)) {
			PrefabsData [type] = newCategoty;
		} else {
			PrefabsData.Add (type, newCategoty);
		}
	}

	protected abstract void Init (out List<T> itemsList, out List<T2> categoryList);
}

public class IdentifierClass
{
	[HideInInspector] public int ID;
	[HideInInspector] public int Type;
	[HideInInspector] public string Name;
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools the instances of each prefab: Destroy hides an instance and keeps it for the next Spawn of
/// the same prefab. Objects that were not spawned here are only hidden.
/// </summary>
public static class Spawner
{
	static Dictionary<GameObject, List<GameObject>> instances = new Dictionary<GameObject, List<GameObject>>();
	static Dictionary<GameObject, List<GameObject>> free = new Dictionary<GameObject, List<GameObject>>();
	static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		List<GameObject> pool = Pool(free, prefab);
		if (pool.Count == 0)
		{
			GameObject created = (GameObject) Object.Instantiate(prefab, position, rotation);
			Pool(instances, prefab).Add(created);
			prefabOf[created] = prefab;
			return created;
		}
		GameObject instance = pool[pool.Count - 1];
		pool.RemoveAt(pool.Count - 1);
		instance.transform.position = position;
		instance.transform.rotation = rotation;
		instance.SetActiveRecursively(true);
		return instance;
	}

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent)
	{
		GameObject instance = Spawn(prefab, position, rotation);
		instance.transform.parent = parent;
		return instance;
	}

	public static void Destroy(GameObject instance)
	{
		if (!instance) return;
		instance.SetActiveRecursively(false);
		GameObject prefab;
		if (!prefabOf.TryGetValue(instance, out prefab)) return;
		instance.transform.parent = null;
		List<GameObject> pool = Pool(free, prefab);
		if (!pool.Contains(instance))
			pool.Add(instance);
	}

	/// <summary>
	/// Every live instance of the prefab, in use or pooled.
	/// </summary>
	public static IEnumerable<GameObject> All(GameObject prefab)
	{
		return new List<GameObject>(Pool(instances, prefab));
	}

	static List<GameObject> Pool(Dictionary<GameObject, List<GameObject>> pools, GameObject prefab)
	{
		List<GameObject> pool;
		if (!pools.TryGetValue(prefab, out pool))
		{
			pool = new List<GameObject>();
			pools.Add(prefab, pool);
		}
		// Instances destroyed by a scene load are dropped.
		pool.RemoveAll(instance => instance == null);
		return pool;
	}
}

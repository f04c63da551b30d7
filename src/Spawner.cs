using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the instances of each prefab and destroys them, keeping a list of the live ones.
/// </summary>
public static class Spawner
{
	static Dictionary<GameObject, List<GameObject>> instances = new Dictionary<GameObject, List<GameObject>>();

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		GameObject created = (GameObject) Object.Instantiate(prefab, position, rotation);
		Live(prefab).Add(created);
		return created;
	}

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent)
	{
		GameObject instance = Spawn(prefab, position, rotation);
		instance.transform.parent = parent;
		return instance;
	}

	public static void Destroy(GameObject instance)
	{
		if (instance) Object.Destroy(instance);
	}

	/// <summary>
	/// Every live instance of the prefab.
	/// </summary>
	public static IEnumerable<GameObject> All(GameObject prefab)
	{
		return new List<GameObject>(Live(prefab));
	}

	static List<GameObject> Live(GameObject prefab)
	{
		List<GameObject> live;
		if (!instances.TryGetValue(prefab, out live))
			instances.Add(prefab, live = new List<GameObject>());
		// Destroyed instances are dropped.
		live.RemoveAll(instance => instance == null);
		return live;
	}
}

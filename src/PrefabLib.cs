/*
 * Looks up prefabs by string key. Two inspector lists are paired by index into a dictionary on
 * Awake, and static Get reads that dictionary through the lazily found instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabLib : MonoBehaviour
{
	public List<string> keys;
	public List<GameObject> prefabs;

	private Dictionary<string, GameObject> library;

	private static PrefabLib _instance;
	private static PrefabLib Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = (PrefabLib) FindObjectOfType(typeof(PrefabLib));		
			}
			if(_instance == null)
			{
				print("PrefabLib not loaded.");
			}
			return _instance;
		}
	}
	
	// Use this for initialization
	void Awake() 
	{
		_instance = this;

		// Mismatched lists leave library null, so every Get returns null.
		if (keys.Count != prefabs.Count) 
		{
			Debug.LogError("PrefabLib config error");
			return;
		}

		library = new Dictionary<string, GameObject>();

		for(int i = 0; i < keys.Count; i++)
		{
			// A repeated key makes Dictionary.Add throw and stops the build partway.
			library.Add(keys[i], prefabs[i]);
		}
	}
	
	public static GameObject Get(string key)
	{
		// A missing library or key gives null.
		if(Instance == null || Instance.library == null) return null;
		GameObject prefab;
		Instance.library.TryGetValue(key, out prefab);
		return prefab;
	}
}

/*
 * Instantiates listed prefabs from PrefabLib at whichever lifecycle points are switched on. Each
 * enabled point creates a fresh copy, and OnEnable repeats on every re-enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabLibInserter : MonoBehaviour 
{
	public bool insertOnAwake = false;
	public bool insertOnStart = true;
	public bool insertOnEnable = false;

	public List<string> prefabKeys;
	
	// Use this for initialization
	void Awake() 
	{	
		// If this runs before PrefabLib's Awake, the library is still unbuilt and nothing is
		// created.
		if(!insertOnAwake) return;
		InsertAll();
	}	
	
	// Use this for initialization
	void Start() 
	{		
		if(!insertOnStart) return;
		InsertAll();
	}
	
	void OnEnable() 
	{
		if(!insertOnEnable) return;
		InsertAll();
	}
	
	private void InsertAll()
	{
		foreach(string key in prefabKeys)
		{
			if(string.IsNullOrEmpty(key)) continue; 
			
			GameObject prefab = PrefabLib.Get(key);
			if(prefab == null) continue;
			GameObject.Instantiate(prefab);  
		}
	}
}

/*
 * When this object is disabled, reparents each listed object that still exists back under it.
 */
using UnityEngine;

public class ReattachObject : MonoBehaviour {
	
	public GameObject[] objectsToReattach;
	
	Transform tr;
	
	void Awake()
	{
		tr = transform;
	}
	
	void OnDisable()
	{
		foreach ( GameObject go in objectsToReattach ) {
			if ( !go ) continue;
			go.transform.parent = tr;
		}
	}
}

/*
 * Reparents this object under the object tagged MainCamera at startup and places it at the
 * configured local offset.
 */
using UnityEngine;

public class CameraChild : MonoBehaviour {
	
	public Vector3 position;
	
	Transform tr;
	
	void Awake () {
		GameObject cameraGo = GameObject.FindGameObjectWithTag("MainCamera");
		if ( !cameraGo ) {
			Debug.Log ( "MainCamera not loaded." );
			return;
		}
		tr = transform;
		tr.parent = cameraGo.transform;
		tr.localPosition = position;
	}
}

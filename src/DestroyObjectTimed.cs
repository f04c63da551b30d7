/*
 * Destroys the target object through Spawner after timeOut seconds, optionally detaching its
 * children first; OnCancel drops the pending call.
 */
using UnityEngine;

public class DestroyObjectTimed : MonoBehaviour {
	
	public GameObject objectToDestroy;
	public bool detachChildren;
	public float timeOut = 1;
	
	void Awake()
	{
		Invoke ( "DestroyNow", timeOut );
	}
	
	void DestroyNow ()
	{
		if ( detachChildren ) {
			objectToDestroy.transform.DetachChildren();
		}
		Spawner.Destroy ( objectToDestroy );
	}
	
	void OnCancel()
	{
		CancelInvoke ( "DestroyNow" );
	}
}

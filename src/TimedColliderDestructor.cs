/*
 * Turns this object's colliders on when enabled; after duration seconds it disables itself, which
 * turns them off again.
 */
using System.Linq;
using UnityEngine;

public class TimedColliderDestructor : MonoBehaviour
{
	private float timer;
	public float duration = 0.1f;
	
	void OnEnable()
	{
		GetComponents<Collider>().ToList().ForEach(m => m.enabled = true);
		timer = duration;
	}
	
	void OnDisable()
	{
		GetComponents<Collider>().ToList().ForEach(m => m.enabled = false);
	}
	
	void Update () {
		timer -= Time.deltaTime;
		// Counts scaled time, so the timer stalls while Time.timeScale is 0.
		if (timer < 0) enabled = false;
	}
}

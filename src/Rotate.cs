/*
 * Spins its object about its local z axis at about 50 degrees per second, in steps.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	
	private float timer;
	private Transform myTransform;
	void Awake()
	{
		myTransform = transform;	
		timer = 0.0f;
	}
	
	void Update()
	{
		timer += 1.0f * Time.deltaTime;
		if (timer >= 0.1)
		{
			// The angle scales with the time gathered, e.g. 0.12 s gives 6 degrees.
			myTransform.Rotate(Vector3.forward * ( timer * 50));		
			timer = 0.0f;
		}
	}
	
	void OnBecameVisible()
	{
		this.enabled=true;
	}
	
	void OnBecameInvisible()
	{
		this.enabled=false;
	}
	
}

/*
 * Shows or hides the renderer of the child named "Check", looking that child up again on every
 * call.
 */
using UnityEngine;

public class Checkbox : MonoBehaviour {
 
	Transform check;
 
	void Start ()
	{
		check = transform.FindChild("Check");
	}
 	
	public void Check()
	{
		check = transform.FindChild("Check");
		check.renderer.enabled = true;
	}
	
	public void Uncheck()
	{
		check = transform.FindChild("Check");
		check.renderer.enabled = false;
	}
 
}

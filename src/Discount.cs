/*
 * Disabled and hidden at start; Show and Hide toggle the active state of the whole object tree.
 */
using UnityEngine;

public class Discount : MonoBehaviour {
	
	void Start () {
		enabled = false;
		gameObject.SetActiveRecursively(false);
	}
	
	public void Show()
	{
		gameObject.SetActiveRecursively(true);
	}
	
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
}

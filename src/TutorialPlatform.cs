/*
 * While enabled, shows the tutorial objects under root and disables the regular Platform
 * behaviour; disabling reverses both.
 */
using UnityEngine;

[RequireComponent (typeof (Platform))]
public class TutorialPlatform : MonoBehaviour {
	public Platform platform;
	public GameObject root;
	
	void OnEnable() {
		root.SetActiveRecursively(true);
		platform.enabled = false;
	}
	
	void OnDisable() {
		if (root)
			root.SetActiveRecursively(false);
		platform.enabled = true;
	}
}

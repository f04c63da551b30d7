/*
 * Base for changes to a character's look; Character sets the object Apply and Disapply act on.
 */
using UnityEngine;

public abstract class VisualMod : MonoBehaviour {
	protected GameObject character;

	public GameObject Character {
		get {
			return character;
		}
		set {
			character = value;
		}
	}

	public abstract void Apply ();
	public abstract void Disapply ();
}

/*
 * Swaps the character's main material texture for newTexture on Apply and puts back the one
 * captured in Start on Disapply.
 */
using UnityEngine;

[System.Serializable]
public class TextureVisualMod : VisualMod {
	protected Texture defaultTexture;
	[SerializeField]
	protected Texture newTexture;

	public Texture NewTexture {
		get {
			return newTexture;
		}
		set {
			newTexture = value;
		}
	}

	// Use this for initialization
	void Start () {
		// Start must have run before Disapply, or the texture put back is null.
		defaultTexture = character.renderer.material.mainTexture;
	}
	
	public override void Apply () {
		character.renderer.material.mainTexture = newTexture;
	}
	
	public override void Disapply () {
		character.renderer.material.mainTexture = defaultTexture;
	}
}

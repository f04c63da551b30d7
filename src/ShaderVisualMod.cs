/*
 * Swaps the character's material shader for newShader on Apply and puts back the shader captured
 * in Start on Disapply.
 */
using UnityEngine;

[System.Serializable]
public class ShaderVisualMod : VisualMod {
	protected Shader defaultShader;
	[SerializeField]
	protected Shader newShader;
	
	public Shader NewShader {
		get {
			return newShader;
		}
		set {
			newShader = value;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Start must have run before Disapply, or the shader put back is null.
		defaultShader = character.renderer.material.shader;
	}
	
	public override void Apply () {
		character.gameObject.renderer.material.shader = newShader;
	}
	
	public override void Disapply () {
		character.gameObject.renderer.material.shader = defaultShader;
	}
}

/*
 * Holds a shader field; its Start and Update callbacks do nothing.
 */
using UnityEngine;

public class ChangeShader : MonoBehaviour {
	public Shader shader;
	Shader originalShader;

	void Start () {
	}
	
	void Update () {
	
	}
}

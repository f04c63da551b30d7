using UnityEngine;

/// <summary>
/// Assigns the material to this object's renderer at start.
/// </summary>
public class UpdateMaterial : MonoBehaviour {
	public Material material;
	// Use this for initialization
	void Start () {
		transform.renderer.material = material;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class Comet : MonoBehaviour {
	public Transform cometHead;
	public float rotateSpeed = 3000.0f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Uses a literal 3000 degrees per second, so the rotateSpeed field has no effect here.
		cometHead.Rotate(Vector3.up * Time.deltaTime * 3000.0f);
	}
}

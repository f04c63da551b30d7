/*
 * At start, moves this object along x to the midpoint between the left object's right renderer
 * edge and the right object's left renderer edge.
 */
using UnityEngine;

public class AlignBetweenObjects : MonoBehaviour {
	public Transform leftObject;
	public Transform rightObject;
	
	void Start() {
		float left = leftObject.renderer.bounds.center.x + leftObject.renderer.bounds.size.x / 2;
		float right = rightObject.renderer.bounds.center.x - rightObject.renderer.bounds.size.x / 2;
		transform.position = new Vector3((left + right) / 2, transform.position.y, transform.position.z);
	}
}

/*
 * Scrolls this object's main texture sideways in step with how far the character has moved since
 * Start, scaled by firstPlaneMovementSpeed, which CameraFlying raises over time.
 */
using UnityEngine;

public class Background : MonoBehaviour {

	public float firstPlaneMovementSpeed;
	private Vector2 initPosition;

	// Use this for initialization
	void Start () {
		initPosition = new Vector2(Character.Instance.transform.position.x, Character.Instance.transform.position.y);
	}
	
	// Update is called once per frame
	void Update () {
		// Initial minus current position makes the offset go negative as the character moves
		// right, e.g. 10 units at speed 0.1 gives an x offset of -1.
		float xPosition = initPosition.x - Character.Instance.transform.position.x;
		float yPosition = initPosition.y - Character.Instance.transform.position.y;

		Vector2 offset = new Vector2(xPosition * firstPlaneMovementSpeed,  yPosition * (-firstPlaneMovementSpeed));
		renderer.material.SetTextureOffset("_MainTex", new Vector2(offset.x, 0));
	}
}

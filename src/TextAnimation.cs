using UnityEngine;

/// <summary>
/// Scrolls upward at speed units per second and snaps back to the start above height.
/// </summary>
public class TextAnimation : MonoBehaviour {
Vector3 startPosition;
public float height = 1300f;
public float speed = 0.5f;
	// Use this for initialization
	void Start () {
startPosition = transform.position;	
	}
	
	// Update is called once per frame
	void Update () {
	
		float distY = Time.deltaTime * speed;
		
		if(transform.position.y > height)
		{
			transform.position = startPosition;
		}
		else
		{
			transform.Translate(0, distY, 0);	
		}
	}
}

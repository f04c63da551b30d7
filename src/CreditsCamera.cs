/*
 * Divides the orthographic camera size once at start by the square root of the screen aspect
 * ratio, e.g. about 1.33 for 16:9.
 */
using UnityEngine;

public class CreditsCamera : MonoBehaviour
{
	public Camera cam;
	public GameObject background;
	
	private float width;
	private float height;
	private float widthProportion;
	private float heightProportion;
	// Use this for initialization
	void Start()
	{
		float aspectRatio = (float)Screen.width / (float)Screen.height;
		cam.orthographicSize /= Mathf.Sqrt(aspectRatio);
	}
	
}
